/*
 * Checks PlayFabManager's stock: timed life refill, infinite lives, the death menu's animator
 * states and values kept across restart.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StockTests
{
    [Fact]
    public void livesRefillAndDeathScreenShowsThem()
    {
        Play.fresh();
        PlayFabManager stock = PlayFabManager.Instance;
        MenuYouDeadScript dead = Play.get<MenuYouDeadScript>("MenuYouDead");
        Play.wait(0.5f);
        // A fresh start has 3 lives and a 60 s countdown. One life is added per minute up to 5,
        // where waitLives is 0, the countdown text empties and refill stops.
        Assert.Equal("3", Play.get<Text>("LivesCount").text);
        Assert.Equal("60", Play.get<Text>("TimeToAddLives").text);
        Play.wait(60);
        Assert.Equal(4, stock.livesCount);
        Play.wait(60);
        Assert.Equal((5, 0), (stock.livesCount, stock.waitLives));
        Assert.Equal("", Play.get<Text>("TimeToAddLives").text);
        Play.wait(60);
        Assert.Equal(5, stock.livesCount);

        // One 0.1 s step after unlocking infinite lives, the infinity image shows and the count
        // and get-lives button are hidden.
        stock.unlockInfinityLives();
        Play.wait(0.1f);
        Assert.True(Play.find("InfinityLivesImage").activeSelf);
        Assert.False(Play.find("LivesCount").activeSelf || Play.find("BtnGetLives").activeSelf);

        dead.show();
        Assert.Equal(1, Play.intPar("MenuYouDead"));
        dead.hide();
        Assert.Equal(2, Play.intPar("MenuYouDead"));
        // From intPar 0, hide leaves it at 0.
        Play.get<Animator>("MenuYouDead").SetInteger("intPar", 0);
        dead.hide();
        Assert.Equal(0, Play.intPar("MenuYouDead"));
        dead.pressedAddlive();
        Assert.True(Play.find("GetLivesMenu").activeSelf);
    }

    [Fact]
    public void infiniteLivesStopTheRefill()
    {
        Play.fresh();
        // With infinite lives unlocked at once, the count stays 3 with no wait even after 61 s.
        PlayFabManager.Instance.unlockInfinityLives();
        Play.wait(61);
        Assert.Equal((3, 0), (PlayFabManager.Instance.livesCount, PlayFabManager.Instance.waitLives));
    }

    [Fact]
    public void stockSurvivesRestart()
    {
        Play.fresh();
        PlayFabManager stock = PlayFabManager.Instance;
        stock.addCoins(70);
        stock.decCoins(20);
        stock.addHints(2);
        stock.addArrows(3);
        stock.unLockInfinityHints();
        stock.removeInterstitital();
        Play.restart();
        stock = PlayFabManager.Instance;
        // 70 added less 20 spent leaves 50; hints, arrows, infinite hints and the interstitial
        // removal also survive restart.
        Assert.Equal((50, 2, 3, 1), (stock.coinsCount, stock.hintsCount, stock.arrowsCount, stock.infinityHints));
        Assert.False(stock.needShowIntarstitital());
    }
}
