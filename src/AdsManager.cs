/*
 * Drives AdMob rewarded-video and interstitial ads, with a consent step for players whose country
 * code is in the listed set. A coroutine reads the country code from a web XML response and sets
 * isEEA, then initGdpr either requests ads at once or shows the consent panel. The Yes/No buttons
 * store the answer in PlayerPrefs and request ads with or without the "npa" extra. initAdsManger
 * is a separate path that skips consent and requests non-personalised ads. initAds must run before
 * any request, because requests load into the rewardBasedVideo reference it fills. Closing either
 * ad type reloads it, and a finished reward is routed by typeRewardVideo to PlayFabManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using GoogleMobileAds.Api;
using System;
using System.Xml;
using System.IO;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Localised strings; showRewardVideo reads entry 44, indexed by the current language, when no
    /// video is loaded.
    /// </summary>
    public TextDataSO textData;

    /// <summary>
    /// Set by the first instance to wake; a later instance leaves it unchanged and is not
    /// destroyed.
    /// </summary>
    public static AdsManager Instance;

    private RewardBasedVideoAd rewardBasedVideo;
    private InterstitialAd interstitial;
    /// <summary>
    /// Set by either consent answer; once true, initGdpr requests ads instead of asking again.
    /// </summary>
    bool wasAsk;
    /// <summary>
    /// Becomes true only when the looked-up country code exactly matches an entry in countryCodes,
    /// and is never reset to false here.
    /// </summary>
    bool isEEA;
    private string applicationID = "YOUR_ADMOB_APP_ID"; // ID приложения из админ панели
    private string rewardId = "YOUR_ADMOB_REWARDED_UNIT_ID"; // ID баннера за вознаграждение
    private string interstId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID"; // ID межстраничного баннера

    public GameObject GdprPanelGo;
    public GameObject GdprPanelAskGo;
    public GameObject GdprPanelYesGo;
    public GameObject infoPanelGO;

    /// <summary>
    /// Time.time of the last interstitial shown; 0 means none yet, which lets the first one through
    /// without the interval check.
    /// </summary>
    float timeLastShowInterstitital;


    /// <summary>
    /// Chooses between a plain AdRequest and one with the "npa" extra set to "1" in both request
    /// methods.
    /// </summary>
    bool isPersonalAds = true;
    /// <summary>
    /// PlayerPrefs keys: the first stores 1 or 0 for the personal-ads choice, the second stores 1
    /// once the player has answered.
    /// </summary>
    string isPersonalAdsKey = "adsManagerisPersonalAdsKey";
    string wasAskKey = "adsManagerwasAskKey";

    /// <summary>
    /// Mixed two- and three-letter codes; the lookup compares them exactly and case-sensitively
    /// with the fetched code.
    /// </summary>
    private string[] countryCodes = new string[] { "AT", "AUT", "BE", "BEL", "BG", "BGR", "HR", "CY", "CYP", "CZ", "CZE", "DK", "DNK", "EE", 
        "EST", "FI", "FIN", "FR", "FRA", "DE", "DEU", "GR", "GRC", "HU", "HUN","IS", "IE", "IRL", "IT", "ITA", "LV", "LVA", "LI", "LIE", "LT", "LTU", 
        "LU", "LUX", "MT", "MLT", "NL", "NLD", "NO", "NOR", "PL", "POL", "PT", "PRT", "RO", "ROU", "SK", "SVK", "SI", "SVN", "ES", "ESP", "SE", "SWE", "CH", "CHE", "GB", "GBR" };

    /// <summary>
    /// Kept from showRewardVideo until the reward callback fires; a value other than 1 or 2 grants
    /// nothing.
    /// </summary>
    int typeRewardVideo = 1;//1- lives 2- coins


    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            return;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // All three consent panels start hidden; showGdprPanel and the button handlers turn them
        // on later.
        GdprPanelGo.SetActive(false);
        GdprPanelAskGo.SetActive(false);
        GdprPanelYesGo.SetActive(false);

    }

    public void initAdsManger()
    {
        // This path never asks for consent, so both ad requests carry the non-personalised extra.
        isPersonalAds = false;

        // Order matters: initAds fills the rewarded-video reference that requestAds loads into.
        initAds();
        requestAds();
        hideGdprBtnInfoPanel();
    }

    IEnumerator isEEaNumerator()
    {
        UnityWebRequest www = UnityWebRequest.Get("http://www.geoplugin.net/xml.gp");
        yield return www.SendWebRequest();

        // On a network or HTTP error isEEA keeps its current value, so with no earlier match
        // initGdpr takes the non-region path and requests ads without asking.
        if (www.isNetworkError || www.isHttpError)
        {
            initGdpr();

        }
        else
        {
            XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
            // A null resolver stops the parser from fetching any external resources the response
            // refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(new StringReader((www.downloadHandler.text))); // load the file.
            string xmlPathPattern = "//geoPlugin/geoplugin_countryCode";     // XPath, pattern.
            XmlNode myNode = xmlDoc.SelectSingleNode(xmlPathPattern);
            // Takes the text of the node's first child, for example "FR".
            string countryCode = myNode.FirstChild.InnerText;

            // Linear exact match: "FR" or "FRA" would set isEEA, lowercase "fr" would not.
            foreach (string currCode in countryCodes)
            {
                if (currCode == countryCode)
                {
                    isEEA = true;
                    break;
                }
            }
            initGdpr();
        }
    }

    /// <summary>
    /// Outside the region it hides the consent button on the info panel and requests ads; inside,
    /// it requests ads if the player already answered, otherwise it shows the question and waits
    /// for a button.
    /// </summary>
    void initGdpr()
    {
        if (!isEEA)
        {
            hideGdprBtnInfoPanel();
            requestAds();
        }
        else
        {
            if (wasAsk)
            {
                requestAds();
            }
            else
            {
                showGdprPanel();
            }
        }
    }

    /// <summary>
    /// Info-panel button: reopens the consent question inside the region, otherwise only hides that
    /// button.
    /// </summary>
    public void showGdprInfoPanelPressed() {
        if (isEEA)
        {
            showGdprPanel();
        }
        else {
            hideGdprBtnInfoPanel();
        }
    }

    public void hideGdprBtnInfoPanel() {
        infoPanelGO.GetComponent<MenuInfoScript>().hideGdprBtn();
    }

    /// <summary>
    /// Shows the outer frame with the question part visible and the confirmation part hidden.
    /// </summary>
    void showGdprPanel()
    {
        GdprPanelGo.SetActive(true);
        GdprPanelAskGo.SetActive(true);
        GdprPanelYesGo.SetActive(false);
    }

    /// <summary>
    /// Yes keeps the frame open and switches to the confirmation part, then saves the choice and
    /// requests personalised ads; gdprYesClozePressed closes it.
    /// </summary>
    public void gdprAskYesPressed()
    {
        GdprPanelGo.SetActive(true);
        GdprPanelAskGo.SetActive(false);
        GdprPanelYesGo.SetActive(true);
        userAnswerPersonalAds();

    }
    /// <summary>
    /// No closes every panel, then saves the choice and requests ads with the non-personalised
    /// extra.
    /// </summary>
    public void gdprAskNoPressed()
    {
        GdprPanelGo.SetActive(false);
        GdprPanelAskGo.SetActive(false);
        GdprPanelYesGo.SetActive(false);
        userAnswerNonPersonalAds();
    }
    public void gdprAskLinkPressed() {
        Application.OpenURL("https://policy.example/privacy");
    }
    /// <summary>
    /// Only hides the panels; the choice was already saved by gdprAskYesPressed.
    /// </summary>
    public void gdprYesClozePressed() {
        GdprPanelGo.SetActive(false);
        GdprPanelAskGo.SetActive(false);
        GdprPanelYesGo.SetActive(false);
    }
    /// <summary>
    /// Flags are set before requestAds because the request builders read isPersonalAds; Save writes
    /// both keys to disk.
    /// </summary>
    void userAnswerPersonalAds()
    {
        isPersonalAds = true;
        PlayerPrefs.SetInt(isPersonalAdsKey,1);
        wasAsk = true;
        PlayerPrefs.SetInt(wasAskKey, 1);
        PlayerPrefs.Save();
        requestAds();
    }
    void userAnswerNonPersonalAds()
    {
        isPersonalAds = false;
        PlayerPrefs.SetInt(isPersonalAdsKey, 0);
        wasAsk = true;
        PlayerPrefs.SetInt(wasAskKey, 1);
        PlayerPrefs.Save();
        requestAds();
    }


    /// <summary>
    /// Called from initAdsManger; fills rewardBasedVideo, which RequestRewardBasedVideo and
    /// showRewardVideo both use.
    /// </summary>
    private void initAds()
    {
        MobileAds.Initialize(applicationID);
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // RewardBasedVideoAd is a singleton, so handlers should only be events only once.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

    }

    private void requestAds()
    {
        RequestRewardBasedVideo();
        RequestInterstitital();
    }

    /// <summary>
    /// Builds the request with or without the non-personalised extra and loads the shared rewarded
    /// instance under rewardId.
    /// </summary>
    private void RequestRewardBasedVideo()
    {
        
        AdRequest request;
        if (isPersonalAds)
        {
            request = new AdRequest.Builder().Build();
        }
        else
        {
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        }

        rewardBasedVideo.LoadAd(request, rewardId);
    }

    private void RequestInterstitital()
    {
        // When PlayFabManager reports no interstitials are needed, nothing is created or loaded.
        if (!PlayFabManager.Instance.needShowIntarstitital())
        {
            return;
        }
        // Clean up interstitial before using it
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        interstitial = new InterstitialAd(interstId);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        AdRequest request;
        if (isPersonalAds)
        {
            request = new AdRequest.Builder().Build();
        }
        else
        {
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        }

        interstitial.LoadAd(request);
    }



    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Retries at once by building a fresh interstitial and a new request.
    /// </summary>
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        RequestInterstitital();
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {


    }


    /// <summary>
    /// Logs through PlayFabManager and loads the next interstitial; any exception is logged by its
    /// message instead of propagating.
    /// </summary>
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        try
        {
            PlayFabManager.Instance.addOutText3("HandleAdClosed event received");
            RequestInterstitital();
        }
        catch (Exception e)
        {
            PlayFabManager.Instance.addOutText3(e.Message);
        }
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        try
        {
            PlayFabManager.Instance.addOutText3("HandleInterstitialLeftApplication");
        }
        catch (Exception e)
        {
            PlayFabManager.Instance.addOutText3(e.Message);
        }
    }



    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Reloads after closing so the next showRewardVideo can find a video loaded.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// Grants the reward chosen by the last showRewardVideo call.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        rewardVideoComplete();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }

    // Update is called once per frame
    void Update()
    {
    
        
    }
    /// <summary>
    /// Returns true only when interstitials are enabled, the interval has passed and one is loaded;
    /// the ad itself appears about a second later. Example: with intervalInterstitital 60 and the
    /// last ad shown at Time.time 100, a call at 150 returns false and one at 161 passes the
    /// interval check.
    /// </summary>
    public bool showInterstitittalAd()
    {
        if (!PlayFabManager.Instance.needShowIntarstitital())
        {
            return false;
        }
        bool needShow = false;
        if(timeLastShowInterstitital == 0)
        {
            needShow = true;
        }
        else
        {
            if(Time.time - timeLastShowInterstitital > PlayFabManager.Instance.intervalInterstitital)
            {
                needShow = true;
            }
        }

        if (!needShow)
        {
            return false;
        }
        if (interstitial.IsLoaded())
        {
            StartCoroutine(showInterstititalNumerator());
            return true;
        }
        else
        {

            return false;
        }
    }

    IEnumerator showInterstititalNumerator()
    {
        // Waits one scaled-time second and hides the loading panel, then checks IsLoaded again;
        // the timestamp is updated only if the ad is actually shown.
        yield return new WaitForSeconds(1);
        MenuMain.Instance.hidePanelLoadIntertititalAd();
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            timeLastShowInterstitital = Time.time;
        }
    }


    /// <summary>
    /// Stores the type before Show so the reward callback knows what to grant; with no video
    /// loaded, a localised message is shown instead.
    /// </summary>
    public void showRewardVideo(int type = 1)
    {
        this.typeRewardVideo = type;
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            // видео не загружено 
            string msg = textData.textItems[44].textItems[MenuMain.Instance.getCurrLang()];
            MenuMain.Instance.showMenuMsg(msg);
        }
    }

    /// <summary>
    /// Type 1 calls PlayFabManager.rewardVideoComplete and type 2 adds addCoinsRewardCount coins.
    /// </summary>
    void rewardVideoComplete()
    {
        if (typeRewardVideo == 1)
        {
            PlayFabManager.Instance.rewardVideoComplete();
        }
        else if (typeRewardVideo == 2)
        {
            PlayFabManager.Instance.addCoins(PlayFabManager.Instance.addCoinsRewardCount);
        }
    }
}
