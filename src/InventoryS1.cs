using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Inventory state for scene 1: item ids, slot contents and references to slot, icon and inspection
/// objects.
/// </summary>
public class InventoryS1 : MonoBehaviour
{
	
	public GameObject Sound_Manager_S1; //Ссылка на музыку
	public GameObject MainCamera; //Ссылка на камеру

	// Предметы

	/// <summary>
	/// Item ids start at 1 and run up to 22, so 0 can mark an empty slot or empty hand.
	/// </summary>
	public static readonly int inv_Knife = 1;
	public static readonly int inv_Key1 = 2;
	public static readonly int inv_Otvertka = 3;
	public static readonly int inv_Key2 = 4;
	public static readonly int inv_Antenna = 5;
	public static readonly int inv_Battery = 6;
	public static readonly int inv_Ruchag1 = 7;
	public static readonly int inv_Mug = 8;
	public static readonly int inv_Glass2 = 9;
	public static readonly int inv_Glass3 = 10;
	public static readonly int inv_Spanner = 11;
	public static readonly int inv_Kulon1 = 12;
	public static readonly int inv_Kran = 13;
	public static readonly int inv_MugWater = 14;
	public static readonly int inv_Kulon2 = 15;
	public static readonly int inv_Detal1 = 16;
	public static readonly int inv_Key3 = 17;
	public static readonly int inv_Kirk = 18;
	public static readonly int inv_Detal2 = 19;
	public static readonly int inv_Detal3 = 20;
	public static readonly int inv_Fomka = 21;
	public static readonly int inv_Detal4 = 22;

	/// <summary>
	/// Holds one of the inv_ ids above for the item currently in hand.
	/// </summary>
	public int KakoiPredmetVruke; // Переменная предмета в руках
	/// <summary>
	/// Index is the slot, value is the inv_ id stored there.
	/// </summary>
	public int[] Znach; // Номер предмета в слоте
	/// <summary>
	/// Backup copy of Znach used when saving.
	/// </summary>
	public int[] SaveZnachMassiv;//Запасной массив для сохранения
	// Слоты:
	public GameObject[] Slots; //Слоты
	/// <summary>
	/// Parallel to Slots: the entry at an index belongs to the slot with the same index.
	/// </summary>
	public GameObject[] Images; // Картинки в слотах
	public GameObject[] Images1; // Альтернативные картинки в слотах

	public GameObject[] MassivImgVruke; // Иконка предмета в руках

	// Если надо посмотреть предмет
	public GameObject[] Clones; //Модельки предметов
	public GameObject Lupa; //Лупупа
	public GameObject Quad; //Квад
	public GameObject Quad2;

	public GameObject AllPanelPredmets; //Пустышка
	GameObject CANVAS; //Канвас
	GameObject PanelInventory; //Панель инвенторя
	//Красная обводочка вокруг предмета в руках
	public GameObject ImgPodsvetkaPredVruke;

	// Переключение картинки - сумка / закрыть
	public GameObject ImgOpenInv; // Картинка когда сумку можно открыть
	public GameObject ImgCloseInv; // Картинка когда инвентарь открыт

	public bool StateSlot; // Смотрим заполнен ли слот
	bool StateBtnMenu = false; //Проверка нажата ли кнопка для анимации появляения меню
	/// <summary>
	/// Tracks whether the inventory panel is open, so the bag and close icons can be swapped.
	/// </summary>
	public bool StateBtnInventory = false; //Проверка нажата ли кнопка для анимации появляения инвентаря

	// Переключатель картинок наведений по сцене 1 и 2, в зависимости от недостающих частей рычагов 
	// 1я сцена:
	public GameObject PanelPredmetu; // Панель для Предметов
	public GameObject Podsk2Alfa; // подсказка на падшоссе в трубе
	public GameObject Podsk4Alfa1; // подсказка на 1 этаже кирпичного дома
	public GameObject Podsk4Alfa2; // подсказка на 1 этаже кирпичного дома
	public GameObject Podsk4Alfa3; // подсказка на 1 этаже кирпичного дома
	public GameObject Podsk4Alfa4; // подсказка на 1 этаже кирпичного дома
	public GameObject PodskRuchagi; // подсказка на площадке возле кирпичного дома
	public GameObject PodskGrafiti; // подсказка на площадке возле кирпичного дома
	// 2я сцена:
	public GameObject PanelGame8; // панель Скрипта DeleRuchagi2, которая отвечает за первоначальное состояние рычага


}
