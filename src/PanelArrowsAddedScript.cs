using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a "+N" arrows-gained popup through the animator.
/// </summary>
public class PanelArrowsAddedScript : MonoBehaviour
{
    Animator animator;
    public Text addCountText;
    // Start is called before the first frame update
    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
    }


    public void show(int countToShow)
    {
        Debug.Log("PanelArrowsAddedScript.show");

        // For example, 3 is shown as "+3".
        addCountText.text = "+" + countToShow.ToString();
        animator.SetInteger("intPar", 1);
        Debug.Log("PanelArrowsAddedScript.show1");


    }
    /// <summary>
    /// Meant to be called from the show animation's end to switch to the hide state 2.
    /// </summary>
    public void endAnim() {
        animator.SetInteger("intPar", 2);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
