/*
 * Alternates an Image between the first two sprites of imageAr, switching about once per second of
 * scaled time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeImageByTimer : MonoBehaviour
{

    public Sprite[] imageAr;
    int currState = 0;
    float currDeltaTime = 0;
    float timeToChangeImage = 1f;



    void Start()
    {
        changeImage();
    }

    /// <summary>
    /// currState cycles 1, 0, 1 and so on; Start runs this once, so the first sprite shown is index
    /// 1.
    /// </summary>
    void changeImage() {
        currState++;
        if (currState > 1)
        {
            currState = 0;
        }
        gameObject.GetComponent<Image>().sprite = imageAr[currState];
    }

    void Update()
    {
        currDeltaTime += Time.deltaTime;

        if (currDeltaTime > timeToChangeImage)
        {
            currDeltaTime = 0;
            changeImage();
        }
    }
}
