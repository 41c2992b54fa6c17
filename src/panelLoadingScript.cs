using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts and stops the rotation of the loading spinner; needs a LoadingAnimScript on loadAnimGO.
/// </summary>
public class panelLoadingScript : MonoBehaviour
{

    public GameObject loadAnimGO;

    public void show()
    {
        loadAnimGO.GetComponent<LoadingAnimScript>().startRotate();
        
    }

    public void hide()
    {
        loadAnimGO.GetComponent<LoadingAnimScript>().stopRotate();
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
