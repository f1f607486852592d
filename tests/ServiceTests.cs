/*
 * Checks the ad, in-app purchase and Play Games services against the stubs, each test on a fresh
 * scene from SceneTest. Static switches on the stubs, Advertisement.testResult and
 * Store.approvePurchases, pick the outcome and are reset in finally blocks, because static state
 * outlives each test. Results are read from GameManager fields and from lines written to the
 * captured log.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class AdTests : SceneTest
{
    static GUI Gui => GUI.instance;

    [Fact]
    public void AWatchedAdPausesPlayThenGrantsTheOfferedReward()
    {
        // ViewAds prepares the offer; with 3 of kind 1, type 1 is a gold reward of 5030.
        Game.totalSlime[1] = 3;
        Gui.ViewAds();
        Gui.rewardsType = 1;
        // While the ad runs, time is stopped and the collect panel replaces the ad box; the next
        // frame restores timeScale to 1.
        Gui.ShowAd();
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Gui.adsBox.activeSelf);
        Assert.True(Gui.collectPanel.activeSelf);
        Assert.Equal("here's your rewards", Gui.collectText.text);
        PlayerLoop.Frame();
        Assert.Equal(1f, Time.timeScale);
        Gui.CollectRewardsByType();
        Assert.Equal(5030, Game.currentGold);
        Assert.False(Gui.collectPanel.activeSelf);
        // Types 2 and 3 add diamonds: 60 to 61, then 61 to 63.
        foreach (var (type, diamonds) in new[] { (2, 61), (3, 63) })
        {
            Gui.rewardsType = type;
            Gui.ShowAd();
            Gui.CollectRewardsByType();
            Assert.Equal(diamonds, Game.currentDiamond);
        }
    }

    [Theory]
    [InlineData(ShowResult.Failed)]
    [InlineData(ShowResult.Skipped)]
    public void AFailedOrSkippedAdLeavesTheCollectPanelClosed(ShowResult result)
    {
        Advertisement.testResult = result;
        try
        {
            Gui.ShowAd();
            Assert.False(Gui.collectPanel.activeSelf);
        }
        finally
        {
            // Reset so later tests see finished ads.
            Advertisement.testResult = ShowResult.Finished;
        }
    }

    [Fact]
    public void AnAdIsShownEveryFiveMinutesUnlessNoAds()
    {
        // 299.9 s is 14995 frames and shows no ad; 5 more frames make 15000 (300 s) and one ad.
        Wait(299.9);
        Assert.DoesNotContain("ad shown", log.ToString());
        Wait(0.1);
        Assert.Single(Regex.Matches(log.ToString(), "ad shown"));
        // With noAds, a pause and a fresh Start, another 300 s adds no ad, so the log keeps its
        // single earlier line.
        Game.noAds = true;
        PlayerLoop.SendPause(true);
        Start();
        Wait(300);
        Assert.Single(Regex.Matches(log.ToString(), "ad shown"));
    }
}

public class PurchaseTests : SceneTest
{
    static Purchaser Shop() => Find("Purchaser").GetComponent<Purchaser>();

    [Fact]
    public void PurchasesFailUnpaidAndRestoreIsNotSupportedHere()
    {
        // Purchases are declined by default, so diamonds stay at 60, and restore is reported as
        // unsupported.
        Shop().BuyDiamondTier1();
        Shop().BuyDiamondTier5();
        Shop().RestorePurchases();
        Assert.Equal(60, Game.currentDiamond);
        Assert.False(Game.noAds);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'dravenix.diamonds.tier5'", log.ToString());
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform.", log.ToString());
    }

    [Fact]
    public void ApprovedPurchasesAddTheirDiamondsAndTurnOffAds()
    {
        Store.approvePurchases = true;
        try
        {
            var tiers = new System.Action[] { Shop().BuyDiamondTier1, Shop().BuyDiamondTier2, Shop().BuyDiamondTier3, Shop().BuyDiamondTier4, Shop().BuyDiamondTier5 };
            // Select is lazy, so each buy runs inside ToArray, in order, between its before and
            // after reads.
            var added = tiers.Select(buy => { int before = Game.currentDiamond; buy(); return Game.currentDiamond - before; });
            // Tiers 1 to 5 add 200, 550, 1200, 3500 and 7500 diamonds, and a purchase turns ads
            // off.
            Assert.Equal(new[] { 200, 550, 1200, 3500, 7500 }, added.ToArray());
            Assert.True(Game.noAds);
        }
        finally
        {
            Store.approvePurchases = false;
        }
    }

    [Fact]
    public void AnUnknownProductChangesNothing()
    {
        // An id no product matches is still completed and changes nothing.
        var unknown = new Product { definition = new ProductDefinition { id = "coins" } };
        Assert.Equal(PurchaseProcessingResult.Complete, Shop().ProcessPurchase(new PurchaseEventArgs { purchasedProduct = unknown }));
        Assert.Equal(60, Game.currentDiamond);
        Assert.False(Game.noAds);
    }
}

public class PlayGamesTests : SceneTest
{
    static PlayServices Services() => Find("PlayServices").GetComponent<PlayServices>();

    [Fact]
    public void AfterSignInTheLeaderboardHoldsTheFarmLevel()
    {
        // The first call signs in; setting EXP to nextEXP before each of two frames levels up
        // twice, and the second call reports level 2.
        Services().ShowLeaderboards();
        Game.currentEXP = Game.nextEXP;
        PlayerLoop.Frame();
        Game.currentEXP = Game.nextEXP;
        PlayerLoop.Frame();
        Services().ShowLeaderboards();
        Assert.Contains("Signed in", log.ToString());
        Assert.Contains(GPGSIds.leaderboard_farm_level + " = 2", log.ToString());
    }

    [Fact]
    public void OwningAllTwelveKindsReportsFullHouse()
    {
        Services().ShowAchievementsGP();
        // Owning kinds 1 to 11 and then buying kind 12 reports full house as 100%.
        for (int k = 1; k <= 11; k++) Game.totalSlime[k] = 1;
        Game.currentGold = 200000000;
        Game.UpgradeSlime12();
        Services().ShowAchievementsGP();
        Assert.Contains(GPGSIds.achievement_full_house + " = 100%", log.ToString());
    }
}
