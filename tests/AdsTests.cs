/*
 * Checks the ad manager through the Play helper. Each test starts from Play.fresh, moves the clock
 * with Play.wait, and asserts on three things: the lines collected in Play.output, panel objects
 * found by name, and counts kept by PlayFabManager. Ad calls are seen only as those printed lines,
 * such as LoadAd with its unit id and an npa=1 suffix. The GDPR test also reads the PlayerPrefs
 * keys the manager writes.
 */
using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void adsStartWithNonPersonalRequests()
    {
        Play.fresh();
        string output = Play.output.ToString();
        Assert.Contains("MobileAds.Initialize", output);
        // Before any answer, the load requests carry npa=1. The line checked at 977 shows the same
        // request without the suffix once personal ads are accepted.
        Assert.Contains("RewardBasedVideoAd.LoadAd YOUR_ADMOB_REWARDED_UNIT_ID npa=1", output);
        Assert.Contains("InterstitialAd.LoadAd YOUR_ADMOB_INTERSTITIAL_UNIT_ID npa=1", output);
        Assert.False(Play.find("GdprBtn").activeSelf);

        PlayFabManager.Instance.removeInterstitital();
        // The DoesNotContain check needs the restart to leave only the new run's lines in
        // Play.output. It shows that the interstitial's removal is still in force after the
        // restart.
        Play.restart();
        Assert.Contains("RewardBasedVideoAd.LoadAd", Play.output.ToString());
        Assert.DoesNotContain("InterstitialAd.LoadAd", Play.output.ToString());
    }

    [Fact]
    public void interstitialShowsLaterThenWaitsForTheInterval()
    {
        // The clock after fresh runs as follows. The request is accepted at 1.1 s, Show is printed
        // by 2.1 s, calls are refused at 4.1 s and 62.0 s, and a call is accepted again at 62.2 s.
        // The last two waits pin where the gap between shown interstitials ends.
        Play.fresh();
        Play.wait(1.1f);
        Assert.True(AdsManager.Instance.showInterstitittalAd());
        Assert.DoesNotContain("InterstitialAd.Show", Play.output.ToString());
        Play.wait(1);
        Assert.Contains("InterstitialAd.Show", Play.output.ToString());
        Assert.False(Play.find("PanelLoading").activeSelf);
        Play.wait(2);
        Assert.False(AdsManager.Instance.showInterstitittalAd());
        Play.wait(57.9f);
        Assert.False(AdsManager.Instance.showInterstitittalAd());
        Play.wait(0.2f);
        Assert.True(AdsManager.Instance.showInterstitittalAd());
    }

    [Fact]
    public void interstitialRefusedWhileNotLoadedOrRemoved()
    {
        Play.fresh();
        Assert.False(AdsManager.Instance.showInterstitittalAd());
        Play.wait(1.1f);
        PlayFabManager.Instance.removeInterstitital();
        Assert.False(AdsManager.Instance.showInterstitittalAd());
    }

    [Fact]
    public void rewardedVideoGivesLivesOrCoinsOnceLoaded()
    {
        Play.fresh();
        // currLang 1 selects the message text compared below. The video that is not yet loaded
        // grants nothing, so lives stay at 3.
        MenuMain.Instance.currLang = 1;
        AdsManager.Instance.showRewardVideo(1);
        Assert.Equal("Видео ещё не загружено, попробуйте позже", Play.lastMessage());
        Assert.Equal(3, PlayFabManager.Instance.livesCount);
        Play.wait(1.1f);
        AdsManager.Instance.showRewardVideo(1);
        Assert.Equal(4, PlayFabManager.Instance.livesCount);
        Play.wait(1.1f);
        // Reward type 2 pays coins instead. Lives stay at 4 and coins read 50.
        AdsManager.Instance.showRewardVideo(2);
        Assert.Equal((4, 50), (PlayFabManager.Instance.livesCount, PlayFabManager.Instance.coinsCount));
    }

    [Fact]
    public void gdprPanelButtons()
    {
        Play.fresh();
        AdsManager ads = AdsManager.Instance;
        Play.find("GdprBtn").SetActive(true);
        ads.showGdprInfoPanelPressed();
        Assert.False(Play.find("GdprBtn").activeSelf);

        // The output is cleared so that the load line checked at 977 can only come from the yes
        // press. Removing \r lets the \n match Windows line ends, and the \n shows that nothing
        // follows the unit id.
        Play.output.GetStringBuilder().Clear();
        ads.gdprAskYesPressed();
        Assert.Equal((true, false, true), (Play.find("GdprPanel").activeSelf, Play.find("GdprPanelAsk").activeSelf, Play.find("GdprPanelYes").activeSelf));
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("adsManagerisPersonalAdsKey"), PlayerPrefs.GetInt("adsManagerwasAskKey")));
        Assert.Contains("RewardBasedVideoAd.LoadAd YOUR_ADMOB_REWARDED_UNIT_ID\n", Play.output.ToString().Replace("\r", ""));
        ads.gdprYesClozePressed();
        Assert.False(Play.find("GdprPanel").activeSelf || Play.find("GdprPanelYes").activeSelf);

        // No after Yes takes consent back: the personal flag returns to 0, and both GdprPanel and
        // GdprPanelYes close.
        ads.gdprAskYesPressed();
        ads.gdprAskNoPressed();
        Assert.False(Play.find("GdprPanel").activeSelf || Play.find("GdprPanelYes").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("adsManagerisPersonalAdsKey"));
        ads.gdprAskLinkPressed();
        Assert.Contains("OpenURL https://policy.example/privacy", Play.output.ToString());
    }
}
