using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Damage flash panel: state 1 shows it, state 2 hides it.
/// </summary>
public class PanelDamageScript : MonoBehaviour
{
    Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
    }


    public void show()
    {
        animator.SetInteger("intPar", 1);
    }

    public void hide()
    {
        animator.SetInteger("intPar", 2);
    }
}
