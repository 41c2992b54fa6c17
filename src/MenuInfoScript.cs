using UnityEngine;

/// <summary>
/// The info panel; its GDPR button is hidden once no consent question is needed.
/// </summary>
public class MenuInfoScript : MonoBehaviour
{
    public GameObject gdprBtn;

    public void hideGdprBtn()
    {
        gdprBtn.SetActive(false);
    }
}
