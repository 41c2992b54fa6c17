/*
 * Keeps the death menu's lives display in step with PlayFabManager on every frame while it is
 * shown, and plays its show and hide animations. With infinite lives only the infinity image is
 * visible; otherwise the count, the get-lives button and the time display are shown, and the time
 * text is filled only while waitLives is 1. show and hide set the Animator's intPar to 1 or 2.
 */
using UnityEngine;
using UnityEngine.UI;


public class MenuYouDeadScript : MonoBehaviour
{
    Animator animator;
    public Text livesCountText;
    public GameObject ImageLivesPlusGO;
    public GameObject infinityLivesIMageGO;
    public Text timeToAddLives;
    public GameObject btnGetLivesGO;

    /// <summary>
    /// Starts true, so the display is refreshed from the first frame even before show is called.
    /// </summary>
    bool isShow = true;

    void Update()
    {
        if (isShow)
        {


            if (PlayFabManager.Instance.infinityLives == 1)
            {
                btnGetLivesGO.SetActive(false);
                livesCountText.gameObject.SetActive(false);
                timeToAddLives.gameObject.SetActive(false);
                ImageLivesPlusGO.SetActive(false);
                infinityLivesIMageGO.SetActive(true);
            }
            else
            {
                btnGetLivesGO.SetActive(true);
                livesCountText.gameObject.SetActive(true);
                timeToAddLives.gameObject.SetActive(true);
                ImageLivesPlusGO.SetActive(true);
                infinityLivesIMageGO.SetActive(false);
                livesCountText.text = PlayFabManager.Instance.livesCount.ToString();
                if (PlayFabManager.Instance.waitLives == 1)
                {
                    // The value is shown through its plain ToString, with no time formatting.
                    timeToAddLives.text = PlayFabManager.Instance.timeToAddLive.ToString();
                }
                else
                {
                    timeToAddLives.text = string.Empty;
                }
            }
        }
    }



    public void show()
    {
        animator.SetInteger("intPar", 1);
        isShow = true;
    }
    public void hide()
    {
        // A second hide is ignored so the hide animation is not triggered again; show has no such
        // check.
        if (isShow == false) { return; }
        animator.SetInteger("intPar", 2);
        isShow = false;
    }
    public void pressedAddlive()
    {
        // Opens the get-lives menu through MenuMain.
        MenuMain.Instance.showGetLivesMenu();

    }



    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }


}
