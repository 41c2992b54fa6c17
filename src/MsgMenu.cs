/*
 * A message popup: showMsg sets its text, the close button starts the hide animation by setting
 * intPar to 2, and endHideAnim destroys the popup's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgMenu : MonoBehaviour
{
    public Text textMsg;
    public TextDataSO textData;
    void Start()
    {
    }

    public void showMsg(string _text)
    {
        textMsg.text = _text;
    }

    public void pressedClozeBtn()
    {
        GetComponent<Animator>().SetInteger("intPar", 2);
    }
    public void endHideAnim()
    {
        Destroy(gameObject);
    }
}
