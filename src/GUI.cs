using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Drives the main screen UI and reads and writes shared game state through GameManager.instance.
/// Awake publishes the singleton and starts Unity Ads, and Start sets the default panel layout and
/// slime labels. Update then refreshes the stats text, unlock panels and buy buttons each frame,
/// and applies a level-up once EXP reaches its threshold. Button handlers toggle the shop,
/// settings, stats, in-app and history panels. Ad rewards flow from ShowAd, which pauses time
/// through WaitForAd, to AdCallbackhandler and CollectRewards(int); CollectRewardsByType then
/// grants what rewardsType selects. CollectRewards() grants a random reward with a timed banner.
/// </summary>
public class GUI : MonoBehaviour {

    /// <summary>
    /// Set in Awake, and other scripts reach this component through it; if several instances exist,
    /// the one whose Awake runs last is kept.
    /// </summary>
    public static GUI instance;
    /// <summary>
    /// Serialized, so a value set in the inspector replaces this initializer before Awake passes it
    /// to Advertisement.Initialize.
    /// </summary>
    [SerializeField] private string gameID = "YOUR_UNITY_ADS_GAME_ID";
    public Text statsDetails;
    public GameObject shopGUI, showGUI, closeGUI;
    public GameObject closeSettings, openSettings;
    public Text version;
    public GameObject StatsPanel, InAppPanel;
    /// <summary>
    /// Indexed 3 to 12 by HidePanelSlime; entries below 3 are not touched here.
    /// </summary>
    public GameObject[] slimePanelHide;
    public GameObject settingsGUI;
    /// <summary>
    /// The slime arrays here are indexed 1 to 12 with index 0 unused, so each needs at least 13
    /// entries.
    /// </summary>
    public Button[] upgradeButton;
    public Slider expSlider;
    public Text[] slimeNameDisplay;
    public Text[] spsDisplay;
    public GameObject historyPanel;
    /// <summary>
    /// Chooses what CollectRewardsByType grants: 1 is gold, 2 is one diamond and 3 is two diamonds.
    /// No method in this class assigns it.
    /// </summary>
    public int rewardsType;
    public GameObject collectPanel;
    public Text collectText;
    public GameObject adsBox;
    public GameObject notiGroup;
    public Text notiText;

    void Awake()
    {
        instance = this;
        // The second argument turns test mode off.
        Advertisement.Initialize(gameID, false);
    }

    void Start()
    {
        version.text = "v" + Application.version;

        //Import ระบบ show panel slime
        HidePanelSlime();

        //ตั้งค่าเริ่มต้นของ GUI
        shopGUI.SetActive(false);
        // Default layout: shop and settings are closed, and only their open buttons are visible.
        showGUI.SetActive(true);
        closeGUI.SetActive(false);
        settingsGUI.SetActive(false);
        openSettings.SetActive(true);
        closeSettings.SetActive(false);

        //แสดงชื่อ Slime
        for (int i = 1; i <= 12; i++)
        {
            string nameLabel = "none";
            switch (i)
            {
                case 1:
                    nameLabel = "Nomi";
                    break;
                case 2:
                    nameLabel = "Cafy";
                    break;
                case 3:
                    nameLabel = "Deve";
                    break;
                case 4:
                    nameLabel = "Siky";
                    break;
                case 5:
                    nameLabel = "Cuto";
                    break;
                case 6:
                    nameLabel = "Sepi";
                    break;
                case 7:
                    nameLabel = "Ango";
                    break;
                case 8:
                    nameLabel = "Samo";
                    break;
                case 9:
                    nameLabel = "Ceky";
                    break;
                case 10:
                    nameLabel = "Taty";
                    break;
                case 11:
                    nameLabel = "Popi";
                    break;
                case 12:
                    nameLabel = "Saly";
                    break;
            }
            // An unowned slime shows its bare name plus its price and GPS. An owned one shows its
            // name and count, e.g. Nomi x 3, and its price label is left as it is.
            if (GameManager.instance.totalSlime[i] == 0)
            {
                //ถ้าจำนวน Slime ตัวนั้นๆ ไม่มี
                slimeNameDisplay[i].text = nameLabel;
                GameManager.instance.slimePriceText[i].text = "" + GameManager.instance.GoldMod(GameManager.instance.slimePrice[i]); //แสดงราคา Slime ตัวที่ i
                spsDisplay[i].text = "+ " + GameManager.instance.goldperSlime[i] + " GPS"; //แสดงจำนวน SPS Slime ตัวที่ i
            }
            else
            {
                slimeNameDisplay[i].text = nameLabel + " x " + GameManager.instance.totalSlime[i];
                spsDisplay[i].text = "+ " + GameManager.instance.goldperSlime[i] + " GPS"; //แสดงจำนวน SPS Slime ตัวที่ i
            }
        }
    }

    //เมธอดสำหรับแสดงสถานะการอัพเดท
    void UpgradeButtonControl()
    {
        for (int i = 1; i <= 12; i++)
        {
            long buyCost = GameManager.instance.SlimeBuyCost(i);
            // Enabled only when gold covers a positive cost, e.g. a cost of 500 with 499 gold
            // stays disabled; runs every frame from Update.
            if ((GameManager.instance.currentGold >= buyCost) && buyCost > 0) //เช็คว่าทองที่มีมากกว่าหรือเท่ากับ ทองที่ใช้ซื้อและมากกว่า 0 รึป่าว
            {
                //ถ้าใช่
                upgradeButton[i].interactable = true; //ทำให้ปุ่มใช้งานได้
            }
            else
            {
                //ถ้าไม่
                upgradeButton[i].interactable = false; //ทำให้ปุ่มใช้งานไม่ได้
            }
            // A negative cost is shown as n/a; a zero cost is disabled above but keeps its old
            // price text.
            if(buyCost < 0) //ถ้าราคาน้อยกว่า 0
            {
                GameManager.instance.slimePriceText[i].text = "n/a"; //ให้เลข n/a มันขึ้นมา
            }
        }
    }
    
    public void closeAdsBox()
    {
        adsBox.SetActive(false);
    }

    //เมธอดสำหรับการแสดง Slime
    private void HidePanelSlime()
    {
        for (int i = 3; i <= 12; i++)
        {
            // Panel i shows once slime i-1 is owned, e.g. panel 5 appears after the first Siky
            // (slime 4); panels 1 and 2 are never changed here.
            int num = i - 1;
            if (GameManager.instance.totalSlime[num] > 0) //ไปเอา totalSlime ที่ num
            {
                slimePanelHide[i].SetActive(true); //ให้แสดงถ้า num มากกว่า 0
            }
            else
            {
                slimePanelHide[i].SetActive(false);
            }
        }
    }

	/// <summary>
	/// Runs every frame: stats text, panel visibility and buy buttons are refreshed before the
	/// level-up check.
	/// </summary>
	void Update () {
		updateStatsDetail (); //ให้เรียกใช้เมธอด UpdateStatsDetail
        HidePanelSlime(); //เรียกใช้เมธอด HidePanelSlime
        UpgradeButtonControl(); //เรียกใช้เมธอด UpgradeButtonControl
        // The max is set before the value, so the value is clamped against the current threshold
        // rather than the old one.
        expSlider.maxValue = GameManager.instance.nextEXP; //ให้ค่าสุดของ exp ตรงกับ nextExp 
        expSlider.value = GameManager.instance.currentEXP;
        //เช็คเงือนไขค่า EXP
        if(GameManager.instance.currentEXP >= GameManager.instance.nextEXP)
        {
            //ถ้าใช่ ให้บวกค่าของด่าน เพิ่ม 1
            GameManager.instance.currentfarmLevel = GameManager.instance.currentfarmLevel + 1;
            GameManager.instance.currentDiamond = GameManager.instance.currentDiamond + 5; //เมื่อ Level up ให้บวกเพชร
            // Resetting to 0 drops any EXP above the threshold, e.g. 53000 of 50000 starts the
            // next level at 0, not 3000.
            GameManager.instance.currentEXP = 0; //เมื่อ Level up ให้ Reset ค่าของ currentEXP เป็น 0
            // The threshold grows by a fixed step each level, e.g. 50000 becomes 100000, then
            // 150000.
            GameManager.instance.nextEXP = GameManager.instance.nextEXP + 50000; // เมื่อ Level up ให้บวก 50000 ตัวแปร nextEXP
            // The new farm level is posted to the leaderboard; the callback ignores whether it
            // succeeded.
            Social.ReportScore(GameManager.instance.currentfarmLevel, GPGSIds.leaderboard_farm_level, (bool success) => {
            });
            // Progress 100 is reported on every level-up from level 100 onward, not just once.
            if (GameManager.instance.currentfarmLevel >= 100)
            {
                Social.ReportProgress(GPGSIds.achievement_super_slime, 100, (bool success) => {
                });
            } 

            //เมื่อ level up สุ่มโอกาส
            float ranLevel = Random.value; //สุ่มค่าของ ranLevel ที่ลงไป ถ้าน้อยกว่าเลขนี้
            // Random.value lies between 0 and 1, so this unlocks legendary slot 4 on roughly 1 in
            // 10000 level-ups. It happens only once, because the flag is checked first.
            if(ranLevel > 0.9999 && GameManager.instance.legendaryUnlock[4] == false) {
                print(ranLevel);
                GameManager.instance.legendaryUnlock[4] = true;
                StartCoroutine(GameManager.instance.UnlockAchFunc(1,1));
                GameManager.instance.SlimeShowFunc();
            }
            // Called on every level-up, whether or not the roll succeeded.
            GameManager.instance.UnlockedLegendary();
        }
	}
    
    /*เมธอดสำหรับเปิดปิด GUI ด่านต่างๆ */
	public void ShowShopGUI()
	{
        SoundControl.instance.MenuSound();
        // Opening the shop closes the settings, stats and in-app panels; closing it only restores
        // the show button and hides the close button.
        if (shopGUI.active == false)
        {
			shopGUI.SetActive(true);
			showGUI.SetActive(false);
			closeGUI.SetActive(true);
            settingsGUI.SetActive(false);
            openSettings.SetActive(true);
            closeSettings.SetActive(false);
            StatsPanel.SetActive(false);
            InAppPanel.SetActive(false);
        }
        else if (shopGUI.active == true)
        {
			shopGUI.SetActive(false);
			showGUI.SetActive(true);
			closeGUI.SetActive(false);
		}
	}
    
    
    /*เมธอดสำหรับอัพเดททุกการเปลี่ยนแปลงใน ShopPanel*/
	public void updateStatsDetail()
	{
        // Rebuilt from GameManager state on every call, and Update calls it every frame.
        int totalSlimeCal = 0;
        for (int i = 1; i <= 12; i++)
        {
            totalSlimeCal += GameManager.instance.totalSlime[i];
        }

        int tapGold = 0;
        for(int i = 1; i <= 12; i++)
        {
            // totalSlime[i] / 5 is integer division, so each full group of five slimes adds that
            // slime's goldperSlime. E.g. 7 slimes at 3 gold give 1 * 3 = 3; the shown tap value is
            // the sum plus 1.
            float kindTapGold = (GameManager.instance.totalSlime[i] / 5) * GameManager.instance.goldperSlime[i];
            tapGold = tapGold + Mathf.RoundToInt(kindTapGold);
        }
        int achievementsCount = 0;
        // Counts the whole AchievementsUnlock array, index 0 included, unlike the 1-to-100 loop in
        // Achievements.
        for(int i = 0; i < GameManager.instance.AchievementsUnlock.Length; i++)
        {
            if(GameManager.instance.AchievementsUnlock[i] == true)
            {
                achievementsCount++;
            }
        }
        int legendaryCount = 0;
        // Legendary flags 0 to 5 are counted, so legendaryUnlock needs at least 6 entries.
        for(int i = 0; i < 6; i++)
        {
            if(GameManager.instance.legendaryUnlock[i] == true)
            {
                legendaryCount++;
            }
        }
        // One value per line: level, EXP/next, taps, slimes, GPS, tap gold, ghost clicks,
        // legendaries, achievements and played time, e.g. a playedTime of 125 shows as 02:05.
        statsDetails.text = "" + GameManager.instance.currentfarmLevel + "\n"
            + GameManager.instance.AddComma(GameManager.instance.currentEXP) + "/" + GameManager.instance.AddComma(GameManager.instance.nextEXP) + "\n"
            + GameManager.instance.AddComma(GameManager.instance.totalTap) + "\n"
            + GameManager.instance.AddComma(totalSlimeCal) + "\n"
            + GameManager.instance.AddComma(GameManager.instance.gpsCal) + "\n"
            + GameManager.instance.AddComma(tapGold + 1) + "\n"
            + GameManager.instance.AddComma(GameManager.instance.totalGhostClick) + "\n"
            + legendaryCount + "/5" + "\n"
            + achievementsCount + "/100" + "\n"
            + Mathf.Floor(GameManager.instance.playedTime / 60f).ToString("00") + ":" + (GameManager.instance.playedTime % 60).ToString("00"); //แสดงข้อมูลบน Stats
    }

    public void ShowHistoryPanel()
    {
        SoundControl.instance.MenuSound();
        historyPanel.SetActive(true);
    }

    public void HideHistoryPanel()
    {
        SoundControl.instance.MenuSound();
        historyPanel.SetActive(false);
    }

    //เมธอดสำหรับปุ่ม Settings
	public void ShowSettingsGUI()
	{
        SoundControl.instance.MenuSound();
        // Opening settings closes the shop; closing settings also hides the stats and in-app
        // panels that ShowStatsPanel and ShowInAppPanel open.
        if (settingsGUI.active == false)
        {
            settingsGUI.SetActive(true);
            openSettings.SetActive(false);
            closeSettings.SetActive(true);
            shopGUI.SetActive(false);
            showGUI.SetActive(true);
            closeGUI.SetActive(false);
        }
        else if (settingsGUI.active == true)
        {
            settingsGUI.SetActive(false);
            openSettings.SetActive(true);
            closeSettings.SetActive(false);
            StatsPanel.SetActive(false);
            InAppPanel.SetActive(false);
        }

    }

    //เมธอดสำหรับเข้า Play google 
    public void GoToGooglePlay()
    {
        SoundControl.instance.MenuSound();
        Application.OpenURL("market://details?id=dravenix.slimeclicker");
    }

    //เมธอดสำหรับเข้า Stats Panel
    public void ShowStatsPanel()
    {
        SoundControl.instance.MenuSound();
        StatsPanel.SetActive(true);
    }

    //เมธอดสำหรับเข้า InApp Panel 
    public void ShowInAppPanel()
    {
        SoundControl.instance.MenuSound();
        InAppPanel.SetActive(true);
    }

    //เมธอดสำหรับแสดง GPS ของ Slime
    public void SpsSlimeCal(int slimeId)
    {
        // slimeId must be 1 to 12; the text has the same format Start writes.
        spsDisplay[slimeId].text = "+ " + GameManager.instance.goldperSlime[slimeId] + " GPS";
    }

    /// <summary>
    /// Each ChangeSlimeNameNN writes the owned-slime label with the fixed name that Start's switch
    /// uses for that id, then refreshes that slime's GPS text.
    /// </summary>
    public void ChangeSlimeName01()
    {
        slimeNameDisplay[1].text = "Nomi x " + GameManager.instance.totalSlime[1];
        SpsSlimeCal(1);
    }

    public void ChangeSlimeName02()
    {
        slimeNameDisplay[2].text = "Cafy x " + GameManager.instance.totalSlime[2];
        SpsSlimeCal(2);
    }

    public void ChangeSlimeName03()
    {
        slimeNameDisplay[3].text = "Deve x " + GameManager.instance.totalSlime[3];
        SpsSlimeCal(3);
    }

    public void ChangeSlimeName04()
    {
        slimeNameDisplay[4].text = "Siky x " + GameManager.instance.totalSlime[4];
        SpsSlimeCal(4);
    }

    public void ChangeSlimeName05()
    {
        slimeNameDisplay[5].text = "Cuto x " + GameManager.instance.totalSlime[5];
        SpsSlimeCal(5);
    }

    public void ChangeSlimeName06()
    {
        slimeNameDisplay[6].text = "Sepi x " + GameManager.instance.totalSlime[6];
        SpsSlimeCal(6);
    }

    public void ChangeSlimeName07()
    {
        slimeNameDisplay[7].text = "Ango x " + GameManager.instance.totalSlime[7];
        SpsSlimeCal(7);
    }

    public void ChangeSlimeName08()
    {
        slimeNameDisplay[8].text = "Samo x " + GameManager.instance.totalSlime[8];
        SpsSlimeCal(8);
    }

    public void ChangeSlimeName09()
    {
        slimeNameDisplay[9].text = "Ceky x " + GameManager.instance.totalSlime[9];
        SpsSlimeCal(9);
    }

    public void ChangeSlimeName10()
    {
        slimeNameDisplay[10].text = "Taty x " + GameManager.instance.totalSlime[10];
        SpsSlimeCal(10);
    }

    public void ChangeSlimeName11()
    {
        slimeNameDisplay[11].text = "Popi x " + GameManager.instance.totalSlime[11];
        SpsSlimeCal(11);
    }

    public void ChangeSlimeName12()
    {
        slimeNameDisplay[12].text = "Saly x " + GameManager.instance.totalSlime[12];
        SpsSlimeCal(12);
    }

    public void ViewAds()
    {
        // Opens the box that offers an ad; ShowAd and closeAdsBox both close it again.
        adsBox.SetActive(true);
    }

    public void ShowAd(string zone = "")
    {
        // The default empty zone is passed on as null rather than as an empty string.
        if (string.Equals(zone, ""))
        {
            zone = null;
        }

        var options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;

        // If no ad is ready, nothing is shown and no reward callback fires, but the box still
        // closes below.
        if (Advertisement.IsReady(zone))
        {
            // The pause coroutine starts before Show, so game time is frozen for the whole ad.
            StartCoroutine(WaitForAd());
            Advertisement.Show(zone, options);
        }

        adsBox.SetActive(false);
    }

    public void CollectRewards(int type)
    {
        collectPanel.SetActive(true);
        // Types 1 and 2 show the same text. Type 3 opens and then closes the panel at once, and
        // any other value leaves it open with its old text.
        if (type == 1)
        {
            collectText.text = "here's your rewards";
        }else if(type == 2)
        {
            collectText.text = "here's your rewards";
        }else if(type == 3)
        {
            collectText.text = "failed";
            collectPanel.SetActive(false);
        }
    }

    public void CollectRewardsByType()
    {
        SoundControl.instance.AchievementsSound();
        // Type 1 gives ten seconds of income plus 5000, e.g. 4 slimes at 25 gold give 100 * 10 +
        // 5000 = 6000 gold. Any other type grants nothing, but the panel still closes.
        if (rewardsType == 1)
        {
            int goldPerSecond = 0;
            for (int i = 1; i <= 12; i++)
            {
                goldPerSecond += GameManager.instance.totalSlime[i] * GameManager.instance.goldperSlime[i];
            }
            int rewardsGold = goldPerSecond * 10 + 5000;
            GameManager.instance.currentGold = GameManager.instance.currentGold + rewardsGold;
        }else if(rewardsType == 2)
        {
            GameManager.instance.currentDiamond = GameManager.instance.currentDiamond + 1;
        }else if(rewardsType == 3)
        {
            GameManager.instance.currentDiamond = GameManager.instance.currentDiamond + 2;
        }
        collectPanel.SetActive(false);
    }

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            // Finished opens the panel as type 1. A skipped ad earns nothing, so Skipped, like
            // Failed, is type 3, which closes it.
            case ShowResult.Finished:
                CollectRewards(1);
                break;
            case ShowResult.Skipped:
                CollectRewards(3);
                break;
            case ShowResult.Failed:
                CollectRewards(3);
                break;
        }
    }

    private IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        // The previous scale is kept and restored after the ad, so a game that was already slowed
        // or paused returns to that value rather than to 1.
        Time.timeScale = 0f;

        // Waits one frame before the first isShowing check, so the loop starts only after Show has
        // been called.
        yield return null;

        while (Advertisement.isShowing)
        {
            yield return null;
        }

        Time.timeScale = currentTimeScale;
    }

    public IEnumerator NotiShow(string text)
    {
        SoundControl.instance.AchievementsSound();

        // i advances by scaled deltaTime, so the banner stays for about 3 seconds of game time,
        // and the count stops while timeScale is 0; the text is rewritten each frame.
        for (float i = 0; i < 3; i += Time.deltaTime)
        {
            notiGroup.SetActive(true);
            notiText.text = "" + text;
            yield return null;
        }
        StartCoroutine(HideAch());
    }
    public IEnumerator HideAch()
    {
        // Counting from 1 to 2 gives about one more second of scaled time before the banner hides.
        for (float i = 1f; i < 2; i += Time.deltaTime)
        {
            yield return null;
        }
        notiGroup.SetActive(false);
    }

    public void CollectRewards()
    {
        // Random.Range with ints excludes the upper bound, so 1, 2 and 3 each have one chance in
        // three.
        int collectType = Random.Range(1, 4);
        if (collectType == 1)
        {
            int goldPerSecond = 0;
            for (int i = 1; i <= 12; i++)
            {
                goldPerSecond += GameManager.instance.totalSlime[i] * GameManager.instance.goldperSlime[i];
            }
            // Same formula as CollectRewardsByType; GoldMod formats the amount for the banner.
            int rewardsGold = goldPerSecond * 10 + 5000;
            GameManager.instance.currentGold = GameManager.instance.currentGold + rewardsGold;
            StartCoroutine(NotiShow("+ " + GameManager.instance.GoldMod(rewardsGold) + "G"));
        }
        else if (collectType == 2)
        {
            GameManager.instance.currentDiamond = GameManager.instance.currentDiamond + 1;
            StartCoroutine(NotiShow("+ 1 diamond"));
        }
        else if (collectType == 3)
        {
            GameManager.instance.currentDiamond = GameManager.instance.currentDiamond + 2;
            StartCoroutine(NotiShow("+ 2 diamonds"));
        }

    }
}
