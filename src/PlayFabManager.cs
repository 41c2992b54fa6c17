/*
 * Loads eight counters from PlayerPrefs in Awake and keeps them in public fields; each change
 * method then rewrites all of them and saves. Update runs the life refill: while lives are below
 * maxLives and infinity lives are off, a countdown of secondsToAddLive, driven by Time.deltaTime,
 * adds one life and then restarts. timeToAddLive exposes the whole seconds remaining.
 */
using UnityEngine;

/// <summary>
/// The player's stock, kept on the device in PlayerPrefs and saved at every change; no server is
/// reached. Also refills lives over time.
/// </summary>
public class PlayFabManager : MonoBehaviour
{
    public static PlayFabManager Instance;

    public int coinsCount;
    public int livesCount;
    public int infinityLives;
    public int hintsCount;
    public int infinityHints;
    public int arrowsCount;
    public int highScoreHunter;
    /// <summary>
    /// Private; read only through needShowIntarstitital and set only by removeInterstitital.
    /// </summary>
    int noInterstitital;

    public int maxLives = 5;
    public int secondsToAddLive = 60;
    public int waitLives;
    public int timeToAddLive;
    float timeLeftToAddLive;

    public int addCoinsRewardCount = 50;
    public float intervalInterstitital = 60;
    public string fbShareLink = "";

    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            // A later instance returns before loading, so it keeps its default field values.
            return;
        }

        coinsCount = PlayerPrefs.GetInt("stockCoins", 0);
        // A first run, with no saved values, starts with 3 lives and every other counter at 0.
        livesCount = PlayerPrefs.GetInt("stockLives", 3);
        infinityLives = PlayerPrefs.GetInt("stockInfinityLives", 0);
        hintsCount = PlayerPrefs.GetInt("stockHints", 0);
        infinityHints = PlayerPrefs.GetInt("stockInfinityHints", 0);
        arrowsCount = PlayerPrefs.GetInt("stockArrows", 0);
        highScoreHunter = PlayerPrefs.GetInt("stockHighScoreHunter", 0);
        noInterstitital = PlayerPrefs.GetInt("stockNoInterstitital", 0);
    }

    void Start()
    {
        // The ads need the stock loaded first, so they start here.
        AdsManager.Instance.initAdsManger();
    }

    void Update()
    {
        if (livesCount >= maxLives || infinityLives == 1)
        {
            // Zeroing the flag makes the next loss of a life start a fresh full countdown.
            waitLives = 0;
            return;
        }
        if (waitLives == 0)
        {
            waitLives = 1;
            timeLeftToAddLive = secondsToAddLive;
        }
        timeLeftToAddLive -= Time.deltaTime;
        if (timeLeftToAddLive <= 0)
        {
            waitLives = 0;
            // Any overshoot is dropped: with 60 seconds and a frame ending at -0.05, a life is
            // added and the next frame restarts the countdown at 60.
            addLives(1);
        }
        // Rounded up, so 59.2 seconds left shows as 60.
        timeToAddLive = (int)System.Math.Ceiling(timeLeftToAddLive);
    }

    void save()
    {
        PlayerPrefs.SetInt("stockCoins", coinsCount);
        PlayerPrefs.SetInt("stockLives", livesCount);
        PlayerPrefs.SetInt("stockInfinityLives", infinityLives);
        PlayerPrefs.SetInt("stockHints", hintsCount);
        PlayerPrefs.SetInt("stockInfinityHints", infinityHints);
        PlayerPrefs.SetInt("stockArrows", arrowsCount);
        PlayerPrefs.SetInt("stockHighScoreHunter", highScoreHunter);
        PlayerPrefs.SetInt("stockNoInterstitital", noInterstitital);
        // Every change method writes all eight keys and saves at once.
        PlayerPrefs.Save();
    }

    public void addCoins(int count)
    {
        coinsCount += count;
        save();
    }

    public void decCoins(int count)
    {
        coinsCount -= count;
        save();
    }

    public void addLives(int count)
    {
        // There is no cap here: lives may pass maxLives, which only stops the refill in Update.
        livesCount += count;
        save();
    }

    public void addHints(int count)
    {
        hintsCount += count;
        save();
    }

    public void addArrows(int count)
    {
        arrowsCount += count;
        save();
    }

    public void unlockInfinityLives()
    {
        infinityLives = 1;
        save();
    }

    public void unLockInfinityHints()
    {
        infinityHints = 1;
        save();
    }

    public void incHighScoreHunter()
    {
        highScoreHunter++;
        save();
    }

    /// <summary>A purchase removes interstitials for good.</summary>
    public void removeInterstitital()
    {
        noInterstitital = 1;
        save();
    }

    public bool needShowIntarstitital()
    {
        // Returns true until removeInterstitital has run, on this launch or an earlier one.
        return noInterstitital == 0;
    }

    /// <summary>One life for a watched rewarded video.</summary>
    public void rewardVideoComplete()
    {
        addLives(1);
    }

    public void addOutText3(string text)
    {
        Debug.Log(text);
    }
}
