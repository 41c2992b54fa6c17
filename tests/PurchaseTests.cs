/*
 * Checks InAppPurchaseManager against a store catalogue file. Real-money buys are declined as
 * unpaid, so stock only moves through coin buys or through completion handlers called directly.
 * Events are observed by listeners registered in beforeBuild, which runs before the scene wakes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests
{
    /// <summary>
    /// Each line is split on spaces: column 0 is the product id and column 1 the price, and row i
    /// matches the ith purchase action below.
    /// </summary>
    static string[][] catalogue = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Purchasing", "store-catalogue.txt")).Select(l => l.Split(' ')).ToArray();

    [Fact]
    public void storeStartReplacesPrices()
    {
        bool loaded = false;
        // Registering here puts the listener in place before the store reports PURCHASE_LOADED at
        // startup.
        Play.fresh(beforeBuild: () => EventManager.StartListening(MyEventsNames.PURCHASE_LOADED, v => loaded = v));
        InAppPurchaseManager iap = InAppPurchaseManager.Instance;
        string[] prices = { iap.priceHints1, iap.priceHints2, iap.priceHints3, iap.priceLives1, iap.priceLives2, iap.priceLives3,
            iap.priceCoins1, iap.priceCoins2, iap.priceCoins3, iap.priceArrowRealMoney };
        // The ten fixed prices, followed by enemies 1 to 5, must equal the catalogue prices in
        // file order.
        Assert.Equal(catalogue.Select(p => p[1]), prices.Concat(Enumerable.Range(1, 5).Select(iap.getpriceEnemiesRealMoney)));
        Assert.True(loaded);
    }

    [Fact]
    public void realMoneyPurchasesEndUnpaidAndDeliveredOnesAreRefused()
    {
        Play.fresh();
        InAppPurchaseManager iap = InAppPurchaseManager.Instance;
        Action[] buys = { iap.priceHints1Purchase, iap.priceHints2Purchase, iap.priceHints3Purchase, iap.priceLives1Purch, iap.priceLives2Purch,
            iap.priceLives3Purch, iap.priceCoins1Purch, iap.priceCoins2Purch, iap.priceCoins3Purch, iap.priceArrowRealMoney3Purch,
            () => iap.priceEnemieRealMoneyPurchase(1), () => iap.priceEnemieRealMoneyPurchase(2), () => iap.priceEnemieRealMoneyPurchase(3),
            () => iap.priceEnemieRealMoneyPurchase(4), () => iap.priceEnemieRealMoneyPurchase(5) };
        for (int i = 0; i < buys.Length; i++)
        {
            // Output is cleared before each buy so the decline line found belongs to that product.
            Play.output.GetStringBuilder().Clear();
            buys[i]();
            Assert.Contains("Store: purchase of " + catalogue[i][0] + " at " + catalogue[i][1] + " declined, unpaid", Play.output.ToString());
        }
        foreach (string[] product in catalogue)
        {
            // Delivering each product still completes at the store but grants nothing. Stock stays
            // at zero apart from the starting 3 lives, no enemy unlocks, interstitials still show
            // and no purchase is logged to Facebook.
            Assert.Equal(PurchaseProcessingResult.Complete, StandInStore.Deliver(product[0]));
        }
        PlayFabManager stock = PlayFabManager.Instance;
        Assert.Equal((0, 0, 3, 0, 0, 0), (stock.coinsCount, stock.hintsCount, stock.livesCount, stock.infinityLives, stock.infinityHints, stock.arrowsCount));
        Assert.True(stock.needShowIntarstitital());
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 2 }, Enumerable.Range(0, 7).Select(GameSettings.Instance.getUnlockEnemies));
        Assert.DoesNotContain("FB.LogPurchase", Play.output.ToString());
    }

    [Fact]
    public void enemyForCoins()
    {
        bool completed = false;
        Play.fresh(beforeBuild: () => EventManager.StartListening(MyEventsNames.PURCHASE_COMPLETE_ENEMIE2, v => completed = v));
        // 600 coins less the enemy 2 price leaves 100, so that enemy costs 500; the unlock
        // survives restart.
        PlayFabManager.Instance.addCoins(600);
        Assert.True(InAppPurchaseManager.Instance.priceEnemieCoinsPurchase(2));
        Assert.Equal(100, PlayFabManager.Instance.coinsCount);
        Assert.True(completed);
        Assert.Contains("Analytics Buy_Enemy_Coins enemieType=2", Play.output.ToString());
        Play.restart();
        Assert.Equal(1, GameSettings.Instance.getUnlockEnemies(2));
    }

    [Fact]
    public void notEnoughCoinsChangesNothing()
    {
        bool completed = false;
        Play.fresh(beforeBuild: () => EventManager.StartListening(MyEventsNames.PURCHASE_COMPLETE_ENEMIE1, v => completed = v));
        InAppPurchaseManager iap = InAppPurchaseManager.Instance;
        // 99 coins is below the price of enemy 1 and of arrow pack 2. After spending 50, the 49
        // left is below arrow pack 1, which costs 50.
        PlayFabManager.Instance.addCoins(99);
        Assert.False(iap.priceEnemieCoinsPurchase(1));
        Assert.False(iap.priceArrowCoins2Purch());
        PlayFabManager.Instance.decCoins(50);
        Assert.False(iap.priceArrowCoins1Purch());
        Assert.Equal((49, 0), (PlayFabManager.Instance.coinsCount, PlayFabManager.Instance.arrowsCount));
        Assert.Equal(0, GameSettings.Instance.getUnlockEnemies(1));
        Assert.False(completed);
        Assert.DoesNotContain("Analytics", Play.output.ToString());
        Assert.Equal("", Play.get<UnityEngine.UI.Text>("AddCountText").text);
    }

    [Fact]
    public void zoneForCoinsAndRealMoney()
    {
        int completed = 0;
        Play.fresh(beforeBuild: () => EventManager.StartListening(MyEventsNames.PURCHASE_COMPLETE_ZONE1, v => completed++));
        // Zone 1 buys for coins straight from a fresh start, setting its state to 1;
        // priceZonesRealMoneyPurchase fires the same completion event a second time.
        Assert.True(InAppPurchaseManager.Instance.priceZonesCoinsPurchase(1));
        Assert.Equal((1, 1), (GameSettings.Instance.getUnlockZoneState(1), completed));
        InAppPurchaseManager.Instance.priceZonesRealMoneyPurchase(1);
        Assert.Equal(2, completed);
    }

    [Fact]
    public void arrowsForCoins()
    {
        Play.fresh();
        PlayFabManager.Instance.addCoins(250);
        // Pack 1 costs 50 for 3 arrows and pack 2 costs 200 for 20, so 250 coins drop to 200 and
        // then 0 while arrows rise to 3 and then 23.
        Assert.True(InAppPurchaseManager.Instance.priceArrowCoins1Purch());
        Assert.Equal((200, 3, "+3"), (PlayFabManager.Instance.coinsCount, PlayFabManager.Instance.arrowsCount, Play.get<UnityEngine.UI.Text>("AddCountText").text));
        Assert.True(InAppPurchaseManager.Instance.priceArrowCoins2Purch());
        Assert.Equal((0, 23, "+20"), (PlayFabManager.Instance.coinsCount, PlayFabManager.Instance.arrowsCount, Play.get<UnityEngine.UI.Text>("AddCountText").text));
        Assert.Contains("Analytics Buy_Arrows_Coins type=2", Play.output.ToString());
    }

    [Fact]
    public void completionHandlers()
    {
        Play.fresh();
        // Language 1 gives Russian messages. Arrow packs 1 and 2 add 3 and 20 and leave
        // interstitials on; any coin pack turns them off. The coin packs give 50, 500 and 3000,
        // totalling 3550.
        MenuMain.Instance.currLang = 1;
        InAppPurchaseManager iap = InAppPurchaseManager.Instance;
        PlayFabManager stock = PlayFabManager.Instance;
        iap.purchaseArrow1Complete();
        iap.purchaseArrow2Complete();
        Assert.Equal((23, "+20"), (stock.arrowsCount, Play.get<UnityEngine.UI.Text>("AddCountText").text));
        Assert.True(stock.needShowIntarstitital());
        iap.purchaseCoins1Complete();
        Assert.Equal("+ 50 монет\nСпасибо за покупку!", Play.lastMessage());
        Assert.False(stock.needShowIntarstitital());
        iap.purchaseCoins2Complete();
        iap.purchaseCoins3Complete();
        Assert.Equal("+ 3000 монет\nСпасибо за покупку!", Play.lastMessage());
        Assert.Equal(3550, stock.coinsCount);

        Play.fresh();
        // Arrow pack 3 adds 500 arrows and, unlike packs 1 and 2, turns interstitials off.
        InAppPurchaseManager.Instance.purchaseArrow3Complete();
        Assert.Equal((500, "+500"), (PlayFabManager.Instance.arrowsCount, Play.get<UnityEngine.UI.Text>("AddCountText").text));
        Assert.False(PlayFabManager.Instance.needShowIntarstitital());
    }
}
