/*
 * Builds the whole scene in code before the first frame. It empties the player loop, makes every
 * object, sets the scripts' fields and wires them to the labels, buttons and panels it creates.
 * Nothing runs yet: behaviours get Awake and Start only at the first PlayerLoop.Frame, so every
 * field is set before any script reads it. Per-kind arrays have 13 entries for kinds 1 to 12, with
 * index 0 unused. Templates are taken out of the scene with MakePrefab once their components are
 * added.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as the engine would load it: the scripts' objects with the
/// values that their fields take. The numbers are plain made-up ones.
/// </summary>
public static class Scene
{
    /// <summary>
    /// A GameObject joins the scene's object list as it is constructed; a null parent leaves it at
    /// the root.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    static T Ui<T>(string name, GameObject parent, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Labels default to empty text, which the host still prints as "", so empty labels show on
    /// screen.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Ui<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>Tiers 1 to 5 of an achievement; index 0 is unused.</summary>
    static T[] Tiers<T>(params T[] tiers) => new T[1].Concat(tiers).ToArray();

    /// <summary>Empties the scene and builds the game's one.</summary>
    public static void Build()
    {
        // Must come first: each new GameObject registers itself, so objects from an earlier build
        // would otherwise stay.
        PlayerLoop.Clear();
        var canvas = Ui<RectTransform>("Canvas", null).gameObject;

        var gm = Make("GameManager", null).AddComponent<GameManager>();
        gm.nextEXP = 50000;
        gm.goldMultiply = 1;
        gm.sound = true;
        gm.currentDiamond = 60;
        // Thirteen entries per kind table: index 0 is a filler, and kinds 1 to 12 match the shop
        // panels built below.
        gm.goldperSlime = new[] { 0, 1, 4, 15, 50, 200, 700, 3000, 10000, 40000, 150000, 600000, 2500000 };
        gm.slimePrice = new long[] { 0, 10, 50, 250, 1000, 5000, 20000, 100000, 400000, 2000000, 8000000, 40000000, 200000000 };
        gm.totalSlime = new int[13];
        gm.totalSlimeShow = new int[13];
        gm.nextSlimeShow = Enumerable.Repeat(1, 13).ToArray();
        // 131 entries, so that slots 1 to 130, built at the end, index it directly.
        gm.slotSlime = new int[131];
        gm.AchievementsUnlock = new bool[101];
        gm.legendaryUnlock = new bool[6];
        gm.achTap = Tiers(10, 100, 1000, 10000, 100000);
        gm.gTap = Tiers(100L, 10000L, 1000000L, 100000000L, 10000000000L);
        gm.gSlime = Tiers(100L, 10000L, 1000000L, 100000000L, 10000000000L);
        gm.gps = Tiers(10, 100, 1000, 10000, 100000);
        gm.tSlime = Tiers(1, 25, 100, 250, 500);
        // The six fields share one array object, so a change made through any of them shows in all
        // six; the same holds for the next line.
        gm.tSlime1 = gm.tSlime2 = gm.tSlime3 = gm.tSlime4 = gm.tSlime5 = gm.tSlime6 = Tiers(1, 10, 25, 50, 100);
        gm.tSlime7 = gm.tSlime8 = gm.tSlime9 = gm.tSlime10 = gm.tSlime11 = gm.tSlime12 = Tiers(1, 10, 25, 50, 100);
        gm.ghostClick = Tiers(1, 5, 25, 100, 500);
        gm.legenUnlock = Tiers(1, 2, 3, 4, 5);
        gm.allAch = Tiers(10, 25, 50, 75, 95);
        gm.mparticle = Make("TapParticles", null).AddComponent<ParticleSystem>();

        var gui = Make("GUI", null).AddComponent<GUI>();
        gm.goldText = Label("Gold", canvas);
        gm.diamondText = Label("Diamond", canvas);
        gui.expSlider = Ui<Slider>("Exp", canvas);
        gui.version = Label("Version", canvas);
        // Plain objects with nothing but a transform, so the host prints them as bare paths.
        gui.showGUI = Make("OpenShop", canvas);
        gui.closeGUI = Make("CloseShop", canvas);
        gui.openSettings = Make("OpenSettings", canvas);
        gui.closeSettings = Make("CloseSettings", canvas);

        gui.shopGUI = Make("Shop", canvas);
        gui.slimePanelHide = new GameObject[13];
        gui.slimeNameDisplay = new Text[13];
        gui.spsDisplay = new Text[13];
        gui.upgradeButton = new Button[13];
        gm.slimePriceText = new Text[13];
        for (int i = 1; i <= 12; i++)
        {
            // Panels are named Kind01 to Kind12; each holds the name, price and gold-per-second
            // labels and a Buy button.
            var panel = gui.slimePanelHide[i] = Make("Kind" + i.ToString("00"), gui.shopGUI);
            gui.slimeNameDisplay[i] = Label("Name", panel);
            gm.slimePriceText[i] = Label("Price", panel);
            gui.spsDisplay[i] = Label("Gps", panel);
            gui.upgradeButton[i] = Ui<Button>("Buy", panel);
        }

        gui.settingsGUI = Make("Settings", canvas);
        var soundButton = Ui<Image>("Sound", gui.settingsGUI).gameObject;
        soundButton.AddComponent<Sound>().soundText = Label("Text", soundButton);
        // The stats, in-app and history panels start hidden through Make's active flag.
        gui.StatsPanel = Make("StatsPanel", canvas, false);
        gui.statsDetails = Label("Details", gui.StatsPanel);
        gui.InAppPanel = Make("InAppPanel", canvas, false);
        gui.historyPanel = Make("HistoryPanel", canvas, false);
        var achievements = Ui<RectTransform>("Achievements", gui.historyPanel).gameObject.AddComponent<Achievements>();
        // The achievement icon is built outside the canvas, inactive, with its Button and
        // OnAchievementsIcon, and only then made a prefab. Its behaviours therefore leave the loop
        // along with it, and the icon itself never runs or shows.
        achievements.achObj = Ui<Image>("AchIcon", null, false).gameObject;
        achievements.achObj.AddComponent<Button>();
        achievements.achObj.AddComponent<OnAchievementsIcon>();
        PlayerLoop.MakePrefab(achievements.achObj);

        gm.legendaryButton = new Button[6];
        var legendary = Make("Legendary", canvas);
        for (int i = 1; i <= 5; i++)
        {
            gm.legendaryButton[i] = Ui<Button>("Legend" + i, legendary);
            gm.legendaryButton[i].interactable = false;
        }

        var skills = Make("Skills", canvas);
        gm.getGoldText = Label("GetGold", skills);
        // Skill icons start hidden; each holds an Image named Fill.
        gm.skillIcon1 = Make("GoldX2", skills, false);
        gm.skillFill1 = Ui<Image>("Fill", gm.skillIcon1).gameObject;
        gm.skillIcon2 = Make("AutoTap", skills, false);
        gm.skillFill2 = Ui<Image>("Fill", gm.skillIcon2).gameObject;

        gm.achZone = Ui<CanvasGroup>("AchZone", canvas).gameObject;
        gm.txtLine = Label("Line", gm.achZone);
        gui.notiGroup = Make("Noti", canvas, false);
        gui.notiText = Label("Text", gui.notiGroup);
        gui.adsBox = Make("Ads Panel", canvas, false);
        Label("Text", Make("view_ads", gui.adsBox));
        gui.collectPanel = Make("CollectPanel", canvas, false);
        gui.collectText = Label("Text", gui.collectPanel);

        var sounds = Make("SoundControl", null).AddComponent<SoundControl>();
        // Three click sounds, Click1 to Click3, as children of the SoundControl object.
        sounds.clickSound = new[] { 1, 2, 3 }.Select(i => Make("Click" + i, sounds.gameObject).AddComponent<AudioSource>()).ToArray();
        sounds.achievementsSound = Make("AchievementsSound", sounds.gameObject).AddComponent<AudioSource>();
        sounds.menuSound = Make("MenuSound", sounds.gameObject).AddComponent<AudioSource>();
        sounds.upgradeSound = Make("UpgradeSound", sounds.gameObject).AddComponent<AudioSource>();
        sounds.ghostSound = Make("GhostSound", sounds.gameObject).AddComponent<AudioSource>();
        Make("TimerControl", null).AddComponent<TimerControl>();
        Make("PlayServices", null).AddComponent<PlayServices>();
        Make("Purchaser", null).AddComponent<Purchaser>();

        // Ghosts: one starts left and flies right, the other starts right and flies left.
        foreach (bool fromLeft in new[] { true, false })
        {
            var spawn = Make(fromLeft ? "GhostSpawnLeft" : "GhostSpawnRight", null).AddComponent<GhostSpawn>();
            // True only for the right-hand spawn.
            spawn.spawnWayPoint = !fromLeft;
            spawn.Ghost = Make(fromLeft ? "GhostLeft" : "GhostRight", null);
            // The left ghost sits at x = -5.4 with speed 1, and the right one at x = 5.4 with
            // speed -1.
            spawn.Ghost.transform.position = new Vector3(fromLeft ? -5.4f : 5.4f, 0);
            var ghost = spawn.Ghost.AddComponent<GhostMove>();
            ghost.speed = fromLeft ? 1f : -1f;
            // The ghost is a template: out of the scene, its GhostMove never gets Update, and only
            // copies made by Instantiate take part.
            PlayerLoop.MakePrefab(spawn.Ghost);
        }

        var cloud = Make("Cloud1", null);
        cloud.transform.position = new Vector3(-3, 3);
        cloud.AddComponent<Cloud>().speed = 0.3f;
        cloud = Make("Cloud2", null);
        cloud.transform.position = new Vector3(2, 2);
        cloud.AddComponent<Cloud>().speed = -0.2f;

        var sky = Ui<Image>("Sky", canvas).gameObject.AddComponent<ColorSwitch>();
        // The camera's ColorSwitch is the one marked isCam; both switches get the same day,
        // evening and night colors below.
        var cameraSwitch = Make("MainCamera", null).AddComponent<ColorSwitch>();
        cameraSwitch.gameObject.AddComponent<Camera>();
        cameraSwitch.isCam = true;
        foreach (var colors in new[] { sky, cameraSwitch })
        {
            colors.day = new Color(0.55f, 0.8f, 1f);
            colors.evening = new Color(1f, 0.6f, 0.4f);
            colors.night = new Color(0.1f, 0.1f, 0.3f);
        }
        Make("SunMoon", null).AddComponent<CycleBG>();

        var slots = Make("Slots", null);
        for (int i = 1; i <= 130; i++)
        {
            var slot = Make("" + i, slots).AddComponent<SlotSlime>();
            // Children here are Kind0 to Kind12, without the zero padding of the shop panels, plus
            // Emo0 to Emo5, all inactive.
            slot.slimeType = Enumerable.Range(0, 13).Select(k => Make("Kind" + k, slot.gameObject, false)).ToArray();
            slot.emoType = Enumerable.Range(0, 6).Select(e => Make("Emo" + e, slot.gameObject, false)).ToArray();
        }
    }
}
