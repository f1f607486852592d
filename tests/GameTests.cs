/*
 * Drives the built scene through GameManager and GUI calls, direct field writes and simulated
 * time, then checks state, labels and logged output. Each test inherits from SceneTest a freshly
 * built scene on an empty save. SceneTest's Wait runs Math.Round(seconds / 0.02) frames, so
 * Wait(1) is 50 frames and Wait(4.9) is 245. Find searches the player loop's objects by name, and
 * the shared log collects what the scripts write to standard error, such as sound and URL lines.
 * The last test drives the same kind of scene through Host's typed-line interface instead of
 * direct calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

#pragma warning disable CS0618 // ParticleSystem.enableEmission is the scripts' own switch

public class GameTests : SceneTest
{
    static GUI Gui => GUI.instance;

    /// <summary>
    /// OnMouseUp is a non-public Unity message handler, so it is called through reflection to act
    /// as a click on the ghost.
    /// </summary>
    static void Click(GhostMove ghost) =>
        typeof(GhostMove).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ghost, null);

    /// <summary>
    /// Waits one full spawn interval of the left spawner plus one frame so the clone exists, then
    /// returns it; callers rely on the first spawn coming from the left.
    /// </summary>
    static GameObject SpawnGhost()
    {
        Wait(Find("GhostSpawnLeft").GetComponent<GhostSpawn>().SpawnRate);
        PlayerLoop.Frame();
        return Find("GhostLeft(Clone)");
    }

    [Fact]
    public void StartSetsUpLabelsPanelsTimersStoreAndPlayGames()
    {
        Assert.Equal("Nomi", Gui.slimeNameDisplay[1].text);
        Assert.Equal("Saly", Gui.slimeNameDisplay[12].text);
        Assert.Equal("10", Game.slimePriceText[1].text);
        Assert.Equal("+ 4 GPS", Gui.spsDisplay[2].text);
        Assert.Equal("v1.0", Gui.version.text);
        Assert.False(Gui.shopGUI.activeSelf);
        Assert.True(Gui.showGUI.activeSelf);
        Assert.False(Gui.settingsGUI.activeSelf);
        Assert.False(Gui.slimePanelHide[3].activeSelf);
        Assert.False(Game.achZone.activeSelf);
        Assert.IsType<GooglePlayGames.PlayGamesPlatform>(Social.Active);
        // 50 frames make one second of played time, and with nothing owned the instant-gold label
        // reads 5.00K.
        Wait(1);
        Assert.Equal(1, Game.playedTime);
        Assert.Equal("GET 5.00K", Game.getGoldText.text);
    }

    [Fact]
    public void TapAddsGoldForEachFiveOwnedPlusTheMultiplierWithParticlesAndSound()
    {
        // Seven of kind 2 with the default multiplier are expected to yield 5 gold and 5 EXP for
        // one tap.
        Game.totalSlime[2] = 7;
        Game.TapOnScreen();
        SoundControl.instance.PlayClickSound();
        Assert.Equal(5, Game.currentGold);
        Assert.Equal(5, Game.currentEXP);
        Assert.Equal(1, Game.totalTap);
        Assert.True(Game.mparticle.enableEmission);
        Assert.Contains("sound: Click", log.ToString());
        // The tap particles stay on through 0.5 s (25 frames) and are off by 1.1 s (55 frames)
        // after the tap.
        Wait(0.5);
        Assert.True(Game.mparticle.enableEmission);
        Wait(0.6);
        Assert.False(Game.mparticle.enableEmission);
    }

    [Fact]
    public void TapAchievementsUnlockOneTierPerTap()
    {
        // 99 plus one tap reaches 100 for tier 1; tier 2 is expected only on the next tap, not in
        // the same call.
        Game.totalTap = 99;
        Game.TapOnScreen();
        Assert.True(Game.AchievementsUnlock[1]);
        Assert.False(Game.AchievementsUnlock[2]);
        Game.TapOnScreen();
        Assert.True(Game.AchievementsUnlock[2]);
        Assert.False(Game.AchievementsUnlock[3]);
    }

    [Fact]
    public void PassiveIncomeBoostsGoldButNotTheGoldPerSecondCount()
    {
        Game.totalSlime[1] = 3;
        Game.totalSlime[3] = 1;
        // With 3 of kind 1 and 1 of kind 3, one second yields 18 gold and 18 EXP, lifts the
        // instant-gold price from 5.00K to 14.00K and unlocks achievement 16.
        Wait(1);
        Assert.Equal(18, Game.currentGold);
        Assert.Equal(18, Game.totalEXP);
        Assert.Equal("GET 14.00K", Game.getGoldText.text);
        Assert.True(Game.AchievementsUnlock[16]);
        // Doubling the multiplier doubles only the paid income: the second second adds 36, so gold
        // reaches 18 + 36 = 54, while gpsCal stays at the unmultiplied 18.
        Game.goldMultiply = 2;
        Wait(1);
        Assert.Equal(54, Game.currentGold);
        Assert.Equal(18, Game.gpsCal);
        Assert.Equal(2, Game.playedTime);
    }

    [Fact]
    public void BuyingPaysTheRisingPriceAndPlacesACreatureAtTheShowThreshold()
    {
        Game.currentGold = 100;
        // The first buy pays the listed 10 (100 to 90) and lists 11 next; ChangeSlimeName01 is
        // called to refresh the name label with the count.
        Game.UpgradeSlime01();
        Gui.ChangeSlimeName01();
        Assert.Equal(90, Game.currentGold);
        Assert.Equal(1, Game.totalSlime[1]);
        Assert.Equal("11", Game.slimePriceText[1].text);
        Assert.Equal("Nomi x 1", Gui.slimeNameDisplay[1].text);
        Assert.True(Game.AchievementsUnlock[21]);
        Assert.True(Game.AchievementsUnlock[81]);
        Assert.Contains("sound: UpgradeSound", log.ToString());
        // The slot given to kind 1 is read before the second buy, which pays 11 (90 to 79) without
        // giving kind 1 a second slot.
        int slot = Array.IndexOf(Game.slotSlime, 1);
        Assert.Equal(13, Game.nextSlimeShow[1]);
        Game.UpgradeSlime01();
        Assert.Equal(79, Game.currentGold);
        Assert.Single(Game.slotSlime, k => k == 1);
        // Slot objects are named by their index in slotSlime, and the slot shows its kind only
        // after a frame.
        PlayerLoop.Frame();
        Assert.True(Find("" + slot).GetComponent<SlotSlime>().slimeType[1].activeSelf);
        // With 5 owned the price is above 15, so the buy is refused and gold is unchanged.
        Game.totalSlime[1] = 5;
        Game.currentGold = 15;
        Game.UpgradeSlime01();
        Assert.Equal(15, Game.currentGold);
        // At 150 owned, 7 to 8 billion left out of 20 billion means a price of 12 to 13 billion,
        // shown with a B suffix.
        Game.totalSlime[1] = 150;
        Game.currentGold = 20000000000;
        Game.UpgradeSlime01();
        Assert.InRange(Game.currentGold, 7000000000, 8000000000);
        Assert.EndsWith("B", Game.slimePriceText[1].text);
    }

    [Fact]
    public void BuyButtonsFollowWhatIsAffordableAndEachKindRevealsTheNext()
    {
        // 50 gold covers kind 2 but not kind 3; the buttons follow gold on the next frame.
        Game.currentGold = 50;
        PlayerLoop.Frame();
        Assert.True(Gui.upgradeButton[2].interactable);
        Assert.False(Gui.upgradeButton[3].interactable);
        // The second call is unaffordable, so one kind 2 is owned, the rest no longer covers kind
        // 1, and owning kind 2 reveals kind 3's panel but not kind 4's.
        Game.UpgradeSlime02();
        Game.UpgradeSlime02();
        Assert.Equal(1, Game.totalSlime[2]);
        PlayerLoop.Frame();
        Assert.False(Gui.upgradeButton[1].interactable);
        Assert.True(Gui.slimePanelHide[3].activeSelf);
        Assert.False(Gui.slimePanelHide[4].activeSelf);
        // As the previous test shows, kind 1 costs over 12 billion at 150 owned, so 10 billion
        // leaves its button disabled.
        Game.totalSlime[1] = 150;
        Game.currentGold = 10000000000;
        PlayerLoop.Frame();
        Assert.False(Gui.upgradeButton[1].interactable);
    }

    [Fact]
    public void ReachingNextExpLevelsUpForFiveDiamonds()
    {
        // Reaching the 50000 threshold levels up in one frame: EXP resets to 0, the next threshold
        // becomes 100000 and diamonds go from the starting 60 to 65.
        Game.currentEXP = 50000;
        PlayerLoop.Frame();
        Assert.Equal(1, Game.currentfarmLevel);
        Assert.Equal(65, Game.currentDiamond);
        Assert.Equal(0, Game.currentEXP);
        Assert.Equal(100000, Game.nextEXP);
    }

    [Fact]
    public void GoldBoostDoublesGoldForThirtySecondsWithItsFillIcon()
    {
        // The boost costs 30 of the starting 60 diamonds and makes one tap worth 2 gold.
        Game.StartGoldMultiply();
        Assert.Equal(30, Game.currentDiamond);
        Assert.True(Game.skillIcon1.activeSelf);
        Game.TapOnScreen();
        Assert.Equal(2, Game.currentGold);
        Wait(15);
        // Halfway through the 30 seconds the fill is near 0.5; at 30.1 seconds the icon is hidden
        // and the multiplier is back to 1.
        Assert.InRange(Game.skillFill1.GetComponent<Image>().fillAmount, 0.45f, 0.55f);
        Wait(15.1);
        Assert.False(Game.skillIcon1.activeSelf);
        Assert.Equal(1, Game.goldMultiply);
    }

    [Fact]
    public void InstantGoldAndAutoTapSpendDiamondsAndTooFewShowTheBanner()
    {
        Game.totalSlime[1] = 2;
        // With 2 of kind 1, instant gold pays 6000 for 50 diamonds (60 to 10).
        Game.GetGold();
        Assert.Equal(6000, Game.currentGold);
        Assert.Equal(10, Game.currentDiamond);
        Game.currentDiamond = 30;
        // Auto tap costs all 30 diamonds; over 50 frames it adds about 50 to totalGoldTap, one per
        // frame, without counting in totalTap.
        Game.StartAutoTap();
        Assert.Equal(0, Game.currentDiamond);
        Assert.True(Game.skillIcon2.activeSelf);
        Wait(1);
        Assert.InRange(Game.totalGoldTap, 49, 51);
        Assert.Equal(0, Game.totalTap);
        Wait(30);
        Assert.False(Game.skillIcon2.activeSelf);
        // With no diamonds left the boost changes nothing and the banner shows the shortage.
        Game.StartGoldMultiply();
        Assert.Equal(1, Game.goldMultiply);
        Assert.True(Game.achZone.activeSelf);
        Assert.Equal("Not enough diamond", Game.txtLine.text);
    }

    [Fact]
    public void AnAchievementBannerFadesAndItsIconIsEnabled()
    {
        // Ten taps unlock an achievement and show its banner.
        for (int i = 0; i < 10; i++) Game.TapOnScreen();
        Assert.True(Game.achZone.activeSelf);
        Assert.Equal("new achievement unlocked", Game.txtLine.text);
        // 3.5 s in, the banner is partly faded; by 4.5 s it is hidden.
        Wait(3.5);
        Assert.InRange(Game.achZone.GetComponent<CanvasGroup>().alpha, 0.1f, 0.9f);
        Wait(1);
        Assert.False(Game.achZone.activeSelf);
        // The history panel lists 100 achievement buttons with sprites named by number; only
        // unlocked ones are interactable, and a later unlock is picked up on the next frame.
        Gui.ShowHistoryPanel();
        PlayerLoop.Frame();
        Assert.Equal(100, GameObject.Find("HistoryPanel/Achievements").transform.childCount);
        Assert.True(GameObject.Find("Achievements/1").GetComponent<Button>().interactable);
        Assert.Equal("2", GameObject.Find("Achievements/2").GetComponent<Image>().sprite.name);
        Assert.False(GameObject.Find("Achievements/2").GetComponent<Button>().interactable);
        Game.AchievementsUnlock[2] = true;
        PlayerLoop.Frame();
        Assert.True(GameObject.Find("Achievements/2").GetComponent<Button>().interactable);
    }

    [Fact]
    public void LegendariesEnableTheirButtonsAndCountTowardsTheTiers()
    {
        // SlimeShowFunc applies legendaryUnlock to the buttons, and UnlockedLegendary with one
        // legendary gives tier 91 only.
        Game.legendaryUnlock[2] = true;
        Game.SlimeShowFunc();
        Assert.True(Game.legendaryButton[2].interactable);
        Assert.False(Game.legendaryButton[1].interactable);
        Game.UnlockedLegendary();
        Assert.True(Game.AchievementsUnlock[91]);
        Assert.False(Game.AchievementsUnlock[92]);
        // Achievement 96 is expected to stay locked with 1 to 8 set and to unlock within a second
        // once 9 is set as well.
        for (int i = 1; i <= 8; i++) Game.AchievementsUnlock[i] = true;
        Wait(1);
        Assert.False(Game.AchievementsUnlock[96]);
        Game.AchievementsUnlock[9] = true;
        Wait(1);
        Assert.True(Game.AchievementsUnlock[96]);
    }

    [Fact]
    public void AClickedGhostIsCountedOffersAnAdAndItsBannerFades()
    {
        // The first ghost comes from the left, just off screen, and none from the right.
        var ghost = SpawnGhost();
        Assert.Null(Find("GhostRight(Clone)"));
        Assert.InRange(ghost.transform.position.x, -5.39f, -5f);
        // A click counts the ghost, unlocks achievement 86, offers an ad with its reward text,
        // sets spawnWay so the next ghost comes from the right, and removes the ghost by the next
        // frame.
        Click(ghost.GetComponent<GhostMove>());
        Assert.Equal(1, Game.totalGhostClick);
        Assert.True(Game.AchievementsUnlock[86]);
        Assert.True(Gui.adsBox.activeSelf);
        Assert.StartsWith("View ads to get ", TextOf("Canvas/Ads Panel/view_ads/Text"));
        Assert.True(Game.spawnWay);
        PlayerLoop.Frame();
        Assert.Null(Find("GhostLeft(Clone)"));
        // 4.1 s (205 frames) later the banner is gone.
        Wait(4.1);
        Assert.False(Game.achZone.activeSelf);
    }

    [Fact]
    public void WithNoAdsAClickedGhostGivesARewardAndANote()
    {
        // With noAds the reward is paid at once, either 5000 gold or diamonds above the starting
        // 60, with a note that closes within 4.1 s.
        Game.noAds = true;
        Click(SpawnGhost().GetComponent<GhostMove>());
        Assert.False(Gui.adsBox.activeSelf);
        Assert.True(Gui.notiGroup.activeSelf);
        Assert.StartsWith("+ ", Gui.notiText.text);
        Assert.True(Game.currentGold == 5000 || Game.currentDiamond > 60);
        Wait(4.1);
        Assert.False(Gui.notiGroup.activeSelf);
    }

    [Fact]
    public void AGhostLeavesPastTheEdgeAndTheNextComesFromTheOtherSide()
    {
        var spawnRate = Find("GhostSpawnLeft").GetComponent<GhostSpawn>().SpawnRate;
        SpawnGhost();
        // Within 12 s the unclicked left ghost has left and spawnWay points right; waiting out the
        // rest of the interval brings the right-hand ghost.
        Wait(12);
        Assert.Null(Find("GhostLeft(Clone)"));
        Assert.True(Game.spawnWay);
        Wait(spawnRate - 12);
        PlayerLoop.Frame();
        Assert.InRange(Find("GhostRight(Clone)").transform.position.x, 5f, 5.39f);
    }

    [Fact]
    public void PanelsOpenAndCloseAsTheirHandlersSetThem()
    {
        // Stats and in-app panels can be open together; opening the shop closes both and the main
        // GUI, and settings closes the shop.
        Gui.ShowStatsPanel();
        Gui.ShowInAppPanel();
        Assert.True(Gui.StatsPanel.activeSelf && Gui.InAppPanel.activeSelf);
        Gui.ShowShopGUI();
        Assert.True(Gui.shopGUI.activeSelf && Gui.closeGUI.activeSelf);
        Assert.False(Gui.showGUI.activeSelf || Gui.StatsPanel.activeSelf || Gui.InAppPanel.activeSelf);
        Gui.ShowSettingsGUI();
        Assert.True(Gui.settingsGUI.activeSelf && Gui.showGUI.activeSelf && Gui.closeSettings.activeSelf);
        Assert.False(Gui.shopGUI.activeSelf);
        // Calling ShowSettingsGUI again with stats open leaves both settings and stats closed.
        Gui.ShowStatsPanel();
        Gui.ShowSettingsGUI();
        Assert.False(Gui.settingsGUI.activeSelf || Gui.StatsPanel.activeSelf);
        Gui.ShowHistoryPanel();
        Assert.True(Gui.historyPanel.activeSelf);
        Gui.HideHistoryPanel();
        Assert.False(Gui.historyPanel.activeSelf);
        // The store link is logged through OpenURL as a market URL, along with the menu sound.
        Gui.GoToGooglePlay();
        Assert.Contains("OpenURL: market://details?id=", log.ToString());
        Assert.Contains("sound: MenuSound", log.ToString());
        // 125 seconds of play show as 02:05 at the end of the stats text.
        Game.playedTime = 125;
        PlayerLoop.Frame();
        Assert.EndsWith("0/5\n0/100\n02:05", Gui.statsDetails.text);
    }

    [Fact]
    public void SoundChangeTurnsSoundsOffAndOn()
    {
        // Turning sound off updates Game.sound, the sprite and the label, and a later click sound
        // adds nothing to the log.
        var sound = Find("Sound").GetComponent<Sound>();
        sound.SoundChange();
        Assert.False(Game.sound);
        Assert.Equal("sound-off", sound.GetComponent<Image>().sprite.name);
        Assert.Equal("sound : off", sound.soundText.text);
        int logged = log.ToString().Length;
        SoundControl.instance.PlayClickSound();
        Assert.Equal(logged, log.ToString().Length);
        sound.SoundChange();
        Assert.Equal("sound-on", sound.GetComponent<Image>().sprite.name);
        Assert.Equal("sound : on", sound.soundText.text);
    }

    [Fact]
    public void TheGameIsSavedEveryFiveSecondsAndLoadedOnResumeAndAtStart()
    {
        // Starting on an empty save is expected to log no exception.
        Assert.DoesNotContain("Exception", log.ToString());
        Game.currentGold = 1234;
        Game.totalSlime[1] = 1;
        // Saving happens on the 250th frame (5 s), not the 245th; with one kind 1 the saved gold
        // has grown by 5 to 1239.
        Wait(4.9);
        Assert.Equal("", PlayerPrefs.GetString("save"));
        Wait(0.1);
        Assert.Contains("\"currentGold\":1239", PlayerPrefs.GetString("save"));
        Game.currentGold = 0;
        // Resuming loads the save, restoring 1239 after gold was zeroed.
        PlayerLoop.SendPause(false);
        Assert.Equal(1239, Game.currentGold);
        // An active boost survives a pause and resume; a fresh Start after pausing loads 1239 but
        // no boost, and fills the name label from the saved count.
        Game.StartGoldMultiply();
        PlayerLoop.SendPause(true);
        PlayerLoop.SendPause(false);
        Assert.Equal(2, Game.goldMultiply);
        PlayerLoop.SendPause(true);
        Start();
        Assert.Equal(1239, Game.currentGold);
        Assert.Equal(1, Game.goldMultiply);
        Assert.Equal("Nomi x 1", GUI.instance.slimeNameDisplay[1].text);
    }

    [Fact]
    public void ColoursSunAndGhostRateFollowTheHour()
    {
        var camera = Find("MainCamera").GetComponent<Camera>();
        var colors = Find("Sky").GetComponent<ColorSwitch>();
        int hour = DateTime.Now.Hour;
        // Day is hours 8 to 16, night 20 to 5, evening the rest; the camera background and the sky
        // image share the colour.
        var expected = hour >= 8 && hour < 17 ? colors.day : hour >= 20 || hour < 6 ? colors.night : colors.evening;
        Assert.Equal(CameraClearFlags.Color, camera.clearFlags);
        Assert.Equal(expected, camera.backgroundColor);
        Assert.Equal(expected, colors.GetComponent<Image>().color);
        // The sun angle is 0 by day, -15 from 17 to 19, 185 from 20, 175 before 6, and 15 at 6 and
        // 7.
        float z = hour >= 8 && hour < 17 ? 0 : hour >= 17 && hour < 20 ? -15 : hour >= 20 ? 185 : hour < 6 ? 175 : 15;
        Assert.Equal(z, Find("SunMoon").transform.eulerAngles.z);
        // Ghosts come every 180 s from 6 to 18 and every 90 s otherwise.
        Assert.Equal(hour >= 6 && hour < 19 ? 180 : 90, Find("GhostSpawnLeft").GetComponent<GhostSpawn>().SpawnRate);
    }

    [Fact]
    public void CloudsDriftAndLeaveAndSlotsShowTheirCreatureEmotingAndTurning()
    {
        var cloud = Find("Cloud1");
        // A cloud starts with a scale between 1 and 5 and is at x = 0 after 10 s.
        Assert.InRange(cloud.transform.localScale.x, 1, 5);
        Wait(10);
        Assert.Equal(0, cloud.transform.position.x, 0.01f);
        Game.slotSlime[5] = 3;
        var slot = Find("5").GetComponent<SlotSlime>();
        bool emoted = false, turned = false;
        // 1500 frames (30 s) give the slot time to show an emote and to turn at least once; by
        // then the cloud has been removed.
        for (int i = 0; i < 1500; i++)
        {
            PlayerLoop.Frame();
            emoted |= slot.emoType.Any(e => e.activeSelf);
            turned |= slot.transform.eulerAngles.y != 0;
        }
        Assert.True(slot.slimeType[3].activeSelf);
        Assert.True(emoted && turned);
        Assert.Null(Find("Cloud1"));
    }

    [Fact]
    public void ThePlayerTakesTypedLinesAndPrintsWhatChanged()
    {
        // Host reads one command per line and prints changes: + for a new value, ~ for a changed
        // one, - for an object that disappears and ? for a call it cannot make.
        Scene.Build();
        var output = new StringWriter();
        Host.Run(new StringReader("GameManager TapOnScreen\nGUI ShowShopGUI\nwait 1\nGUI CollectRewards 1\nNobody Click\n"), output);
        string printed = output.ToString();
        Assert.Contains("+ Canvas/Gold: \"0\"", printed);
        Assert.Contains("~ Canvas/Gold: \"1\"", printed);
        Assert.Contains("+ Canvas/Shop/Kind01/Name: \"Nomi\"", printed);
        Assert.Contains("- Canvas/OpenShop", printed);
        Assert.Contains("~ Canvas/Skills/GetGold: \"GET 5.00K\"", printed);
        Assert.Contains("+ Canvas/CollectPanel/Text: \"here's your rewards\"", printed);
        Assert.Contains("? no Click on Nobody", printed);
    }
}
