/*
 * Starts the Facebook SDK and offers link sharing and purchase logging. Awake initialises the SDK
 * if needed, or records an app activation if it is already initialised, and InitCallback does the
 * activation once initialisation finishes. sharePressed posts the link held by PlayFabManager, and
 * logPurch passes amounts to the SDK's purchase log.
 */
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;

public class FBManager : MonoBehaviour
{
    public static FBManager Instance;

    void Awake()
    {
        // Only the first instance is stored, but Awake on any copy still runs the init or activate
        // step.
        if (!Instance)
        {
            Instance = this;
        }

        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    /*
     * Метод вызывается при успешной инициализации
    */
    void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();

        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    void OnHideUnity(bool isGameShown)
    {
        if (isGameShown) { }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public void sharePressed()
    {

        // AuthCallback has an empty body, so the share result is not acted on.
        FB.ShareLink(new System.Uri(PlayFabManager.Instance.fbShareLink), "Can you escape 3D", "Look I'm playing it", new System.Uri("http://games.example/3descape/180x120.png"), AuthCallback);
    }

    public void logPurch(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
    {
        FB.LogPurchase(logPurchase, currency, parameters);
    }

    /*
     * Метод закрытия окна шеринга
    */
    void AuthCallback(IResult result)
    {

    }


    // Update is called once per frame
    void Update()
    {

    }
}
