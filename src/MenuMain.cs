using UnityEngine;

/// <summary>
/// The main menu: holds the language and shows messages, the arrows-added panel and the get-lives
/// and get-hints menus.
/// </summary>
public class MenuMain : MonoBehaviour
{
    public static MenuMain Instance;

    /// <summary>0 English, 1 Russian: the index into each TextDataSO item.</summary>
    public int currLang = 0;
    public GameObject msgMenuPrefab;
    public PanelArrowsAddedScript panelArrowsAdded;
    public panelLoadingScript panelLoading;
    public GameObject getLivesMenu;
    public GameObject getHintsMenu;

    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }

    public int getCurrLang()
    {
        return currLang;
    }

    public void showMenuMsg(string text)
    {
        GameObject msg = Instantiate(msgMenuPrefab);
        msg.GetComponent<MsgMenu>().showMsg(text);
    }

    public void showAddArrowsMsg(int count)
    {
        panelArrowsAdded.show(count);
    }

    public void hidePanelLoadIntertititalAd()
    {
        panelLoading.hide();
        panelLoading.gameObject.SetActive(false);
    }

    public void showGetLivesMenu()
    {
        getLivesMenu.SetActive(true);
    }

    public void hideGetLivesMenu()
    {
        getLivesMenu.SetActive(false);
    }

    public void hideGetHintsMenu()
    {
        getHintsMenu.SetActive(false);
    }
}
