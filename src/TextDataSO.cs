using UnityEngine;

/// <summary>
/// The game's texts: textItems[i].textItems[lang] is text i in language lang (0 English,
/// 1 Russian). The data ships in TextData.json.
/// </summary>
public class TextDataSO : ScriptableObject
{
    public TextItem[] textItems;

    [System.Serializable]
    public class TextItem
    {
        public string[] textItems;
    }
}
