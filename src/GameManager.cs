/*
 * Runs an idle tapping game's state as a singleton component: gold, diamonds, EXP, per-kind
 * creature counts (kinds 1–12), a grid of display slots and achievement flags. Start schedules
 * repeating timers for passive income each second, the whole-collection achievement check each
 * second, an autosave every 5 seconds and an ad every 300 seconds unless noAds is set. Taps and
 * purchases (UpgradeSlimeNN, then TaxCal, then PushToSlot) change the counters and then test
 * tiered thresholds held in inspector arrays, unlocking at most one tier per call and starting the
 * UnlockAchFunc banner. Saving snapshots the fields into DataSave, stored as JSON in PlayerPrefs
 * under "save", and resuming the app loads it back. Awake must run before any DataSave is built,
 * because its initializers read instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    #region DataSave

    /// <summary>
    /// Field initializers copy from GameManager.instance, so each new DataSave is a snapshot of the
    /// live state. The array fields hold references to the live arrays, so JSON written from it
    /// reflects their contents at the moment of serialization.
    /// </summary>
    public class DataSave
    {
        public int totalTap = instance.totalTap;
        public long currentGold = instance.currentGold;
        public int currentDiamond = instance.currentDiamond;
        public int currentfarmLevel = instance.currentfarmLevel;

        public int currentEXP = instance.currentEXP;
        public int totalEXP = instance.totalEXP;
        public int nextEXP = instance.nextEXP;

        public int[] totalSlime = instance.totalSlime;
        public int[] slotSlime = instance.slotSlime;
        public int[] totalSlimeShow = instance.totalSlimeShow;
        public int[] nextSlimeShow = instance.nextSlimeShow;

        public bool[] AchievementsUnlock = instance.AchievementsUnlock;
        public bool[] legendaryUnlock = instance.legendaryUnlock;
        public bool noAds = instance.noAds;
        public int playedTime = instance.playedTime;
        public int totalGhostClick = instance.totalGhostClick;

        public long totalGoldTap = instance.totalGoldTap;
        public long totalGoldSlime = instance.totalGoldSlime;

        public bool sound = instance.sound;
        public int goldMultiply = instance.goldMultiply;
        
    }

    #endregion
    
    /// <summary>
    /// When true, OnApplicationPause neither saves nor loads, but the 5-second SaveGame repeat from
    /// Start still runs.
    /// </summary>
    public bool isTest;
    
    /// <summary>
    /// Set in Awake, so whichever instance ran Awake last is the one all static callers reach.
    /// </summary>
    public static GameManager instance;

    
    public int totalTap = 0;
   
    public long currentGold = 0;
    public int currentDiamond = 0;

    public ParticleSystem mparticle;
   
    public int currentfarmLevel = 0;

    public int currentEXP = 0;
    public int totalEXP = 0;
    public int nextEXP;
    
    public Text goldText;
    public Text diamondText;

    /// <summary>
    /// Indexed 1–12 by creature kind, as are the other per-kind arrays below; every loop here
    /// starts at 1, so index 0 only counts in HireSlimeCheck.
    /// </summary>
    public int[] goldperSlime;
    public int[] totalSlime;

    /// <summary>
    /// Grid contents: 0 means an empty slot, any other value is the kind shown there; PushToSlot
    /// uses indices 1–130, so the array needs at least 131 entries.
    /// </summary>
    public int[] slotSlime;
    /// <summary>
    /// How many of each kind currently occupy grid slots; PushToSlot raises it.
    /// </summary>
    public int[] totalSlimeShow;
    
    //Gold tang khi mua 1 level
    public long[] slimePrice;
    
    //so luong SLIME moi hien thi ngoi cho
    public int[] nextSlimeShow;
    //hien gia slime hien tai
    public Text[] slimePriceText;

    /// <summary>
    /// Flag per achievement id: 1–5 tap count, 6–10 gold from taps, 11–15 gold from passive income,
    /// 16–20 gold per second, 21–80 per-kind counts (five per kind), 81–85 total owned, 91–95
    /// legendary count, 96–100 overall count, so it needs at least 101 entries.
    /// </summary>
    public bool[] AchievementsUnlock;
    /// <summary>
    /// Flags 1, 2 and 3 are set by random rolls on taps, purchases and passive ticks;
    /// UnlockedLegendary counts indices 0–5, so the array needs at least six entries.
    /// </summary>
    public bool[] legendaryUnlock;
    public Button[] legendaryButton;

    /// <summary>
    /// Shows the diamond-bought gold reward that GetGold pays, refreshed every passive tick.
    /// </summary>
    public Text getGoldText;

    public bool noAds;

    /// <summary>
    /// Seconds of play, counted by the passive tick.
    /// </summary>
    public int playedTime;

    public int totalGhostClick;
    
    public Text txtLine;
    public GameObject achZone;
    /// <summary>
    /// Cached in Start; the banner coroutines set its alpha.
    /// </summary>
    private CanvasGroup achGroup;

    public long totalGoldTap;
    public long totalGoldSlime;
    
    /// <summary>
    /// Gold per second without goldMultiply, as of the last passive tick; the gps tiers compare
    /// against it.
    /// </summary>
    public int gpsCal;
    

    //manh ghep Achievement
    public int[] achTap;
    /// <summary>
    /// Each threshold array in this group is read at indices 1–5, one per tier; the tSlimeN arrays
    /// are copied at 0–5, so they need six entries.
    /// </summary>
    public long[] gTap;
    public long[] gSlime;
    public int[] tSlime;
    public int[] gps;
    public int[] tSlime1;
    public int[] tSlime2;
    public int[] tSlime3;
    public int[] tSlime4;
    public int[] tSlime5;
    public int[] tSlime6;
    public int[] tSlime7;
    public int[] tSlime8;
    public int[] tSlime9;
    public int[] tSlime10;
    public int[] tSlime11;
    public int[] tSlime12;
    public int[] ghostClick;
    public int[] legenUnlock;
    public int[] allAch;

    public bool sound;

    public GameObject skillIcon1;
    public GameObject skillIcon2;

    public GameObject skillFill1;
    public GameObject skillFill2;
    
    /// <summary>
    /// 2 while the boost coroutine runs, 1 after it ends; it multiplies passive income but is only
    /// added once to each tap's gold.
    /// </summary>
    public int goldMultiply;

    public bool spawnWay;

  

    /// <summary>
    /// Must run before anything builds a DataSave or calls through instance.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {

        // The second argument turns Unity Ads test mode off.
        Advertisement.Initialize("YOUR_GAME_ID", false);

        
       // noAds is read only here, so the ad repeat, once scheduled, keeps running whatever noAds
       // later becomes.
       if (noAds == false)
        {
            
            // Called by name after 300 s, then every 300 s; renaming the method silently stops the
            // call.
            InvokeRepeating("ShowAdWhenReady", 300, 300);
        }
        
      
       
        
        // UnlockAchFunc and HideAch need achGroup, so this must happen before any banner can
        // start.
        achGroup = achZone.GetComponent<CanvasGroup>();

        achZone.SetActive(false);
        // Emission stays off until playParticle turns it on for a tap.
        mparticle.enableEmission = false;

        // Both repeats use method-name strings and start one second after Start.
        InvokeRepeating("getGoldEverySec", 1, 1);
        InvokeRepeating("AllAchi",1,1);

        //check n hien thi gia slime hien tai
        for (int i = 1; i <= 12; i++)
        {
            // slimePriceText needs entries through index 12.
            slimePriceText[i].text = GoldMod(SlimeBuyCost(i));
        }

        // Re-enables buttons for legendaries that were already unlocked in the live array.
        SlimeShowFunc();
        // First autosave five seconds after Start, then every five seconds.
        InvokeRepeating("SaveGame", 5, 5);
       
    }

    
    /// <summary>
    /// Counts every set flag, including the 96–100 ones this method sets, and unlocks at most one
    /// tier per call. The offsets take those already-set meta flags out of the count: with
    /// allAch[2] = 30, tier 97 needs 31 set flags, which is 30 besides flag 96.
    /// </summary>
    private void AllAchi()
    {
        int AchivementUnlocked = 0;
        for (int a = 0; a < AchievementsUnlock.Length; a++)
        {
            if (AchievementsUnlock[a] == true)
            {
                AchivementUnlocked += 1;
            }
        }

        //all achivment in one...
        if (AchivementUnlocked >= allAch[1] && AchievementsUnlock[96] == false)
        {
            AchievementsUnlock[96] = true;
            StartCoroutine(UnlockAchFunc(96, 0));
        }
        else if (AchivementUnlocked - 1 >= allAch[2] && AchievementsUnlock[97] == false)
        {
            AchievementsUnlock[97] = true;
            StartCoroutine(UnlockAchFunc(97, 0));
        }
        else if (AchivementUnlocked - 2 >= allAch[3] && AchievementsUnlock[98] == false)
        {
            AchievementsUnlock[98] = true;
            StartCoroutine(UnlockAchFunc(98, 0));
        }
        else if (AchivementUnlocked - 3 >= allAch[4] && AchievementsUnlock[99] == false)
        {
            AchievementsUnlock[99] = true;
            StartCoroutine(UnlockAchFunc(99, 0));
        }
        else if (AchivementUnlocked - 4 >= allAch[5] && AchievementsUnlock[100] == false)
        {
            AchievementsUnlock[100] = true;
            StartCoroutine(UnlockAchFunc(100, 0));
        }
    }

    /// <summary>
    /// If no ad is ready, nothing is shown until the next 300-second call.
    /// </summary>
    private void ShowAdWhenReady()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    /// <summary>
    /// Only turns buttons on, never off, and checks legendaries 1–5.
    /// </summary>
    public void SlimeShowFunc()
    {
        for (int a = 1; a <= 5; a++)
        {
            if (legendaryUnlock[a] == true)
            {
                legendaryButton[a].interactable = true;
            }
        }
    }

    /// <summary>
    /// Labels are rewritten every frame rather than when the values change.
    /// </summary>
    private void Update()
    {
        //hien so luong
        goldText.text = AddComma(currentGold);
        diamondText.text = "" + currentDiamond;
    }

    public string AddComma(long gold)
    {
        // Groups thousands using the current culture's separator, e.g. 1234567 becomes "1,234,567"
        // in en-US; 0 still prints "0".
        return string.Format("{0:#,###0}", gold);
    }

    /// <summary>
    /// The per-second tick: rolls for legendary 3, pays passive income, updates the reward label
    /// and checks the passive-gold and gold-per-second tiers.
    /// </summary>
    void getGoldEverySec()
    {
        playedTime += 1;
        
        //slime legendary
        float rand = Random.value;
        // About a one-in-a-million chance per second. UnlockAchFunc uses only its type argument,
        // so the 1 passed as index doesn't affect the banner.
        if (rand > 0.999999 && legendaryUnlock[3] == false)
        {
          
            print(rand);
            legendaryUnlock[3] = true;
            StartCoroutine(instance.UnlockAchFunc(1, 1));
            SlimeShowFunc();
        }

        // Runs every tick, so the legendary-finder report repeats each second once any legendary
        // is set.
        UnlockedLegendary();

        // Reported again on every tick while gold stays at or above 100,000,000; the callback
        // ignores the result.
        if (instance.currentGold >= 100000000)
        {

            Social.ReportProgress(GPGSIds.achievement_greedy, 100.0, (bool success) =>
                                                                {
                                                                });
        }
        
        // Kept without goldMultiply, so the offline reward and gps tiers ignore the boost.
        int CalGold = 0;
        for (int i = 1; i <= 12; i++)
        {

            // Example: 10 of kind 1 at 3 gold each with goldMultiply 2 adds 60 gold, 60 to each
            // EXP counter and 30 to CalGold.
            currentGold += totalSlime[i] * goldperSlime[i] * goldMultiply;
            CalGold += (totalSlime[i] * goldperSlime[i]);

            currentEXP += totalSlime[i] * goldperSlime[i] * goldMultiply;
            totalEXP += totalSlime[i] * goldperSlime[i] * goldMultiply;
            totalGoldSlime += totalSlime[i] * goldperSlime[i] * goldMultiply;

            gpsCal = CalGold;
        }

        // Same formula that GetGold pays: CalGold 30 gives 30 × 500 + 5000 = 20000, shown as
        // "20.00K".
        int goldGetOffline = CalGold * 500 + 5000;
        getGoldText.text = "GET " + GoldMod(goldGetOffline);
        
       

        // else-if chain: a tier that is already unlocked fails its check and falls through, so at
        // most one tier unlocks per tick and the rest follow on later ticks.
        if (totalGoldSlime >= gSlime[1] && AchievementsUnlock[11] == false)
        {
            
                AchievementsUnlock[11] = true;
                StartCoroutine(UnlockAchFunc(11, 0));
            
           
               
        }
        else if (totalGoldSlime >= gSlime[2] && AchievementsUnlock[12] == false)
        {
           
                AchievementsUnlock[12] = true;
                StartCoroutine(UnlockAchFunc(12, 0));
            
               
            
        }
        else if (totalGoldSlime >= gSlime[3] && AchievementsUnlock[13] == false)
        {
           
                AchievementsUnlock[13] = true;
                StartCoroutine(UnlockAchFunc(13, 0));
            

            
        }
        else if (totalGoldSlime >= gSlime[4] && AchievementsUnlock[14] == false)
        {
           
                AchievementsUnlock[14] = true;
                StartCoroutine(UnlockAchFunc(14, 0));
           

          
           
        }
        else if (totalGoldSlime >= gSlime[5] && AchievementsUnlock[15] == false)
        {
            AchievementsUnlock[15] = true;
            StartCoroutine(UnlockAchFunc(15, 0));
        }

        // Compares the unboosted rate, so the x2 skill never helps reach these tiers.
        if (gpsCal >= gps[1] && AchievementsUnlock[16] == false)
        {
           
                AchievementsUnlock[16] = true;
                StartCoroutine(UnlockAchFunc(16, 0));
            
          
               
        }
        else if (gpsCal >= gps[2] && AchievementsUnlock[17] == false)
        {
           
                AchievementsUnlock[17] = true;
                StartCoroutine(UnlockAchFunc(17, 0));
           
                    

        }
        else if (gpsCal >= gps[3] && AchievementsUnlock[18] == false)
        {
           
                AchievementsUnlock[18] = true;
                StartCoroutine(UnlockAchFunc(18, 0));
                
            
        }
        else if (gpsCal >= gps[4] && AchievementsUnlock[19] == false)
        {
           
                AchievementsUnlock[19] = true;
                StartCoroutine(UnlockAchFunc(19, 0));
          
               
           
        }
        else if (gpsCal >= gps[5] && AchievementsUnlock[20] == false)
        {
            AchievementsUnlock[20] = true;
            StartCoroutine(UnlockAchFunc(20, 0));
        }
    }

    /// <summary>
    /// Gold per tap is the sum over kinds of (owned / 5) × gold per creature, using integer
    /// division before the float conversion, plus goldMultiply.
    /// </summary>
    public void TapOnScreen()
    {

        totalTap += 1;

        if (instance.totalTap >= 250000)
        {

            // Reported on every tap once the count reaches 250,000.
            Social.ReportProgress(GPGSIds.achievement_hyper_tap, 100.0, (bool success) =>
                                                                {
                                                                });
        }


        
        int goldToAdd = 0;
        for (int i = 1; i <= 12; i++)
        {
            // Kinds with fewer than five owned add nothing: 12 owned at 3 gold gives 12 / 5 = 2,
            // so 6 gold; RoundToInt never changes this whole number.
            float kindTapGold = (totalSlime[i] / 5) * goldperSlime[i];
            goldToAdd += Mathf.RoundToInt(kindTapGold);
        }
        currentGold += goldToAdd + goldMultiply;
        totalGoldTap += goldToAdd + goldMultiply;

        currentEXP += goldToAdd + goldMultiply;
        totalEXP += goldToAdd + goldMultiply;

        // Each tap starts its own particle coroutine.
        StartCoroutine(playParticle());

        //slime legendary
        float rand = Random.value;
        // About a one-in-100,000 chance per tap for legendary 1.
        if (rand > 0.99999 && legendaryUnlock[1] == false)
        {
           
            print(rand);
            legendaryUnlock[1] = true;
            StartCoroutine(instance.UnlockAchFunc(1, 1));
            SlimeShowFunc();
        }

        ///mo khoa acv
        if (totalTap >= achTap[1] && AchievementsUnlock[1] == false)
        {
           
                // The flag is set before the banner starts, so the next tap falls through to the
                // following tier instead of matching this one again.
                AchievementsUnlock[1] = true;
                StartCoroutine(UnlockAchFunc(1, 0));
            
            
                    
        }
        else if (totalTap >= achTap[2] && AchievementsUnlock[2] == false)
        {
           
               AchievementsUnlock[2] = true;
                StartCoroutine(UnlockAchFunc(2, 0));
           
               
            
        }
        else if (totalTap >= achTap[3] && AchievementsUnlock[3] == false)
        {
           
                AchievementsUnlock[3] = true;
                StartCoroutine(UnlockAchFunc(3, 0));
            

            
        }
        else if (totalTap >= achTap[4] && AchievementsUnlock[4] == false)
        {
           
                AchievementsUnlock[4] = true;
                StartCoroutine(UnlockAchFunc(4, 0));
           

           
        }
        else if (totalTap >= achTap[5] && AchievementsUnlock[5] == false)
        {
            AchievementsUnlock[5] = true;
            StartCoroutine(UnlockAchFunc(5, 0));
        }
        
        
        // Tap-gold tiers are checked only here, so gold from AutoTapSkill counts toward them only
        // at the next manual tap.
        if (totalGoldTap >= gTap[1] && AchievementsUnlock[6] == false)
        {
            AchievementsUnlock[6] = true;
            StartCoroutine(UnlockAchFunc(6, 0));
        }
        else if (totalGoldTap >= gTap[2] && AchievementsUnlock[7] == false)
        {
            AchievementsUnlock[7] = true;
            StartCoroutine(UnlockAchFunc(7, 0));
        }
        else if (totalGoldTap >= gTap[3] && AchievementsUnlock[8] == false)
        {
            AchievementsUnlock[8] = true;
            StartCoroutine(UnlockAchFunc(8, 0));
        }
        else if (totalGoldTap >= gTap[4] && AchievementsUnlock[9] == false)
        {
            AchievementsUnlock[9] = true;
            StartCoroutine(UnlockAchFunc(9, 0));
        }
        else if (totalGoldTap >= gTap[5] && AchievementsUnlock[10] == false)
        {
            AchievementsUnlock[10] = true;
            StartCoroutine(UnlockAchFunc(10, 0));
        }

      
        // Legendary count tiers are re-checked after the roll above.
        UnlockedLegendary();
    }

    /// <summary>
    /// Shows the banner at full opacity for about three seconds of frame time, then fades it with
    /// HideAch. Type 0 is an achievement, 1 a legendary and 2 the not-enough-diamonds message;
    /// index is not read. Overlapping calls all write the same banner.
    /// </summary>
    public IEnumerator UnlockAchFunc(int index, int type)
    {
        SoundControl.instance.AchievementsSound();
        // Counting Time.deltaTime keeps the duration near three seconds at any frame rate.
        for (float i = 0; i < 3; i += Time.deltaTime)
        {
            achGroup.alpha = 1f;
            achZone.SetActive(true);
            if (type == 0)
            {
                txtLine.text = "new achievement unlocked";
            }
            else if (type == 1)
            {
                txtLine.text = "new legendary unlocked";
            }
            else if (type == 2)
            {
                txtLine.text = "Not enough diamond";
            }
            // Waits one frame per step.
            yield return null;

        }

        StartCoroutine(HideAch());

    }

    public IEnumerator HideAch()
    {
        // Runs for about one second; lowering alpha by deltaTime each frame takes it from 1 to
        // about 0 over that span.
        for (float i = 1; i < 2; i += Time.deltaTime)
        {
            achGroup.alpha -= Time.deltaTime;
            yield return null;
        }
        // Forced to exactly 0 and hidden, because the frame-based steps rarely land on zero.
        achGroup.alpha = 0;
        achZone.SetActive(false);
    }

    /// <summary>
    /// Keeps emission on for about one second; a copy that ends turns emission off even while other
    /// copies run, and they turn it on again on their next frame.
    /// </summary>
    private IEnumerator playParticle()
    {

        for (float i = 1; i < 2; i += Time.deltaTime)
        {
            mparticle.enableEmission = true;
            yield return null;
        }
        mparticle.enableEmission = false;
    }

    /// <summary>
    /// TaxCal deducts the price only after this affordability check. A grid push also needs as many
    /// owned as shown, fewer than 10 shown and the owned count at the nextSlimeShow threshold.
    /// </summary>
    public void UpgradeSlime01()
    {
        if (SlimeBuyCost(1) <= currentGold)
        {
            TaxCal(1);
            if (totalSlime[1] >= totalSlimeShow[1] && totalSlimeShow[1] < 10 && totalSlime[1] >= nextSlimeShow[1])
            {
                PushToSlot(1);
            }
        }
    }

    /// <summary>
    /// Raises the kind's next display threshold by 13 − id (12 for kind 1, 1 for kind 12) and
    /// places the creature in a random empty slot. The show caps in the UpgradeSlimeNN methods add
    /// to 10 + 10 + 10 × 11 = 130, the slot range, so an empty slot exists for each push as long as
    /// slots are only filled here.
    /// </summary>
    public void PushToSlot(int slimeId)
    {
        int RandSlot;

        switch (slimeId)
        {
            case 1:
                nextSlimeShow[1] += 12;
                break;
            case 2:
                nextSlimeShow[2] += 11;
                break;
            case 3:
                nextSlimeShow[3] += 10;
                break;
            case 4:
                nextSlimeShow[4] += 9;
                break;
            case 5:
                nextSlimeShow[5] += 8;
                break;
            case 6:
                nextSlimeShow[6] += 7;
                break;
            case 7:
                nextSlimeShow[7] += 6;
                break;
            case 8:
                nextSlimeShow[8] += 5;
                break;
            case 9:
                nextSlimeShow[9] += 4;
                break;
            case 10:
                nextSlimeShow[10] += 3;
                break;
            case 11:
                nextSlimeShow[11] += 2;
                break;
            case 12:
                nextSlimeShow[12] += 1;
                break;
        }

        while (true)
        {
            // The int overload excludes its upper bound, so slots 1–130 are picked and slot 0
            // never is.
            RandSlot = Random.Range(1, 131); //so slot la 130
            if (slotSlime[RandSlot] == 0)
            {

                slotSlime[RandSlot] = slimeId;
                totalSlimeShow[slimeId] += 1;
                break;
            }
        }

    }

    /// <summary>
    /// Costs 30 diamonds. A second purchase during a boost starts a second coroutine; the first to
    /// finish sets goldMultiply to 1 and hides the icon, and the other sets it back to 2 on its
    /// next step.
    /// </summary>
    public void StartGoldMultiply()
    {
        if (currentDiamond >= 30)
        {
            currentDiamond -= 30;
            skillIcon1.SetActive(true);

            StartCoroutine(GoldMultiply());
        }
        else
        {
            StartCoroutine(UnlockAchFunc(0, 2));
        }
        
    }

    private IEnumerator GoldMultiply()
    {
        // 1500 steps of 0.02 s. Each wait ends on a frame, so the boost lasts at least 30 seconds
        // and longer at low frame rates.
        for (float i = 0; i < 30; i +=0.02f)
        {
            goldMultiply = 2;
            // Fills the skill bar from 0 toward 1 over the run.
            skillFill1.GetComponent<Image>().fillAmount = i / 30;
            yield return new WaitForSeconds(0.02f);
        }
        skillIcon1.SetActive(false);
        goldMultiply = 1;
    }

    /// <summary>
    /// Costs 50 diamonds and pays CalGold × 500 + 5000, the amount shown on getGoldText.
    /// </summary>
    public void GetGold()
    {
        if (currentDiamond >= 50)
        {
            currentDiamond -= 50;
            int CurrentGoldToAdd = 0;
            for (int i = 1; i <= 12; i++)
            {
                CurrentGoldToAdd += totalSlime[i] * goldperSlime[i];
            }

            int goldOffline = CurrentGoldToAdd * 500 + 5000;
            currentGold += goldOffline;
        }
        else
        {
            StartCoroutine(UnlockAchFunc(0, 2));
        }
    }


    /// <summary>
    /// Costs 30 diamonds; otherwise shows the not-enough-diamonds banner.
    /// </summary>
    public void StartAutoTap()
    {
        if (currentDiamond >= 30)
        {
            currentDiamond -= 30;
            skillIcon2.SetActive(true);

            StartCoroutine(AutoTap());
        }
        else
        {
            StartCoroutine(UnlockAchFunc(0, 2));
        }
        
    }

    private IEnumerator AutoTap()
    {
        // Also 1500 steps, at most one tap per frame: at 60 fps each 0.02 s wait spans two frames,
        // so the run takes about 50 seconds.
        for (float i = 0; i < 30; i += 0.02f)
        {
            AutoTapSkill();
            skillFill2.GetComponent<Image>().fillAmount = i / 30;
            yield return new WaitForSeconds(0.02f);
        }
        skillIcon2.SetActive(false);
    }

    /// <summary>
    /// Pays the same gold and EXP as TapOnScreen, but skips the tap count, legendary roll and
    /// achievement checks.
    /// </summary>
    public void AutoTapSkill()
    {
        int goldToAdd = 0;
        for (int i = 1; i <= 12; i++)
        {
            float kindTapGold = (totalSlime[i] / 5) * goldperSlime[i];
            goldToAdd += Mathf.RoundToInt(kindTapGold);
        }
        currentGold += goldToAdd + goldMultiply;
        totalGoldTap += goldToAdd + goldMultiply;

        currentEXP += goldToAdd + goldMultiply;
        totalEXP += goldToAdd + goldMultiply;

        StartCoroutine(playParticle());
        
    }
    
    /// <summary>What the next creature of this kind costs: floor(base price × 1.15^owned).</summary>
    public long SlimeBuyCost(int slimeId)
    {
        // Example: base price 100 with 3 owned gives 100 × 1.15³ = 152.0875, floored to 152.
        return (long)Mathf.Floor(slimePrice[slimeId] * Mathf.Pow(1.15f, totalSlime[slimeId]));
    }

    //bat dau tinh toan tax
    public void TaxCal(int slimeId)
    {
        // Performs a purchase; both callers check affordability first. It rolls for legendary 2,
        // deducts the current price, raises the count, refreshes the label, then checks
        // total-owned tiers and this kind's tiers.
        SoundControl.instance.UpgradeSound();
        //Legend slime
        float rand = Random.value;
        // A one-in-100 chance per purchase.
        if (rand > 0.99 && legendaryUnlock[2] == false)
        {
           
            print(rand);
            legendaryUnlock[2] = true;
            StartCoroutine(instance.UnlockAchFunc(1, 1));
            SlimeShowFunc();
        }

        UnlockedLegendary();

        //Bat dau tinh toan gia goc
        long oldSlimePrice = SlimeBuyCost(slimeId);

        // The price is read before the count is raised, so the buyer pays the amount the
        // affordability check used.
        currentGold -= oldSlimePrice;
        totalSlime[slimeId]++;

        //hien thi gia moi
        slimePriceText[slimeId].text = GoldMod(SlimeBuyCost(slimeId));
        
        // Runs after the count rises, so the twelfth new kind triggers the full-house report on
        // this purchase.
        HireSlimeCheck();
     
        // Total owned across kinds, used by tiers 81–85.
        int sumSlime = 0;
        for (int i = 1; i <= 12; i++)
        {
            sumSlime += totalSlime[i];
        }

        if (sumSlime >= tSlime[1] && AchievementsUnlock[81] == false)
        {
           
                AchievementsUnlock[81] = true;
                StartCoroutine(UnlockAchFunc(81, 0));
            

            
        }
        else if (sumSlime >= tSlime[2] && AchievementsUnlock[82] == false)
        {
           
                AchievementsUnlock[82] = true;
                StartCoroutine(UnlockAchFunc(82, 0));
        

            
        }
        else if (sumSlime >= tSlime[3] && AchievementsUnlock[83] == false)
        {

          
                AchievementsUnlock[83] = true;
                StartCoroutine(UnlockAchFunc(83, 0));
            
           

        }
        else if (sumSlime >= tSlime[4] && AchievementsUnlock[84] == false)
        {
           
                AchievementsUnlock[84] = true;
                StartCoroutine(UnlockAchFunc(84, 0));
           

          
            
        }
        else if (sumSlime >= tSlime[5] && AchievementsUnlock[85] == false)
        {
            AchievementsUnlock[85] = true;
            StartCoroutine(UnlockAchFunc(85, 0));
        }

       
        // Copies this kind's six thresholds; only indices 1–5 are compared.
        int[] tSlimeUse = new int[6];
        int idForSlime = 0;
        switch (slimeId)
        {
            case 1:
                // Kind n starts at achievement 21 + 5 × (n − 1): kind 3 uses ids 31–35, kind 12
                // uses 76–80.
                idForSlime = 21;
                for (int i = 0; i < 6; i++)
                {
                    tSlimeUse[i] = tSlime1[i];
                }
                break;
            case 2:
                idForSlime = 26;
                for (int i = 0; i < 6; i++)
                {
                    tSlimeUse[i] = tSlime2[i];
                }
                break;
            case 3:
                idForSlime = 31;
                for (int i = 0; i < 6; i++)
                {
                    tSlimeUse[i] = tSlime3[i];
                }
                break;
            case 4:
                idForSlime = 36;
                for (int i = 0; i < 6; i++)
                {
                    tSlimeUse[i] = tSlime4[i];
                }
                break;
            case 5:
                idForSlime = 41;
                for (int i = 0; i < 6; i++)
                {
                    tSlimeUse[i] = tSlime5[i];
                }
                break;
            case 6:
                idForSlime = 46;
                for (int i = 0; i < 6; i++)
                {
                    tSlimeUse[i] = tSlime6[i];
                }
                break;
            case 7:
                idForSlime = 51;
                for (int i = 0; i < 6; i++)
                {
                    tSlimeUse[i] = tSlime7[i];
                }
                break;
            case 8:
                idForSlime = 56;
                for (int i = 0; i < 6; i++)
                {
                    tSlimeUse[i] = tSlime8[i];
                }
                break;
            case 9:
                idForSlime = 61;
                for (int i = 0; i < 6; i++)
                {
                    tSlimeUse[i] = tSlime9[i];
                }
                break;
            case 10:
                idForSlime = 66;
                for (int i = 0; i < 6; i++)
                {
                    tSlimeUse[i] = tSlime10[i];
                }
                break;
            case 11:
                idForSlime = 71;
                for (int i = 0; i < 6; i++)
                {
                    tSlimeUse[i] = tSlime11[i];
                }
                break;
            case 12:
                idForSlime = 76;
                for (int i = 0; i < 6; i++)
                {
                    tSlimeUse[i] = tSlime12[i];
                }
                break;
        }

        // Five consecutive ids, one per tier in the chain below.
        int Id1 = idForSlime;
        int Id2 = Id1 + 1;
        int Id3 = Id2 + 1;
        int Id4 = Id3 + 1;
        int Id5 = Id4 + 1;
       
        if (totalSlime[slimeId] >= tSlimeUse[1] && AchievementsUnlock[Id1] == false)
        {
            AchievementsUnlock[Id1] = true;
            StartCoroutine(UnlockAchFunc(Id1, 0));
        }
        else if (totalSlime[slimeId] >= tSlimeUse[2] && AchievementsUnlock[Id2] == false)
        {
           
                AchievementsUnlock[Id2] = true;
                StartCoroutine(UnlockAchFunc(Id2, 0));
           
         

        }
        else if (totalSlime[slimeId] >= tSlimeUse[3] && AchievementsUnlock[Id3] == false)
        {
           
                AchievementsUnlock[Id3] = true;
                StartCoroutine(UnlockAchFunc(Id3, 0));
            

        }
        else if (totalSlime[slimeId] >= tSlimeUse[4] && AchievementsUnlock[Id4] == false)
        {
           
                AchievementsUnlock[Id4] = true;
                StartCoroutine(UnlockAchFunc(Id4, 0));
           

            
        }
        else if (totalSlime[slimeId] >= tSlimeUse[5] && AchievementsUnlock[Id5] == false)
        {
         
                AchievementsUnlock[Id5] = true;
                StartCoroutine(UnlockAchFunc(Id5, 0));
        }

        



    }

    /// <summary>
    /// Example: 999 gives "999", 1500 gives "1.50K", 2,500,000 gives "2.50M". Anything from a
    /// billion up uses "B" with no larger unit. "F" uses the culture's default decimal digits (two
    /// in en-US), and long arguments are widened to double.
    /// </summary>
    public string GoldMod(double gold)
    {
        if (gold < 1000)
        {
            return gold.ToString();
        }

        else if (gold < 1000000)
        {
            return (gold / 1000).ToString("F") + "K";
        }

        else if (gold < 1000000000)
        {
            return (gold / 1000000).ToString("F") + "M";
        }
        
        return (gold / 1000000000).ToString("F") + "B";
       
    }

    public void UpgradeSlime02()
    {
        if (SlimeBuyCost(2) <= currentGold)
        {
            TaxCal(2);
            // Kinds 2–11 cap at 11 shown, kinds 1 and 12 at 10.
            if (totalSlime[2] >= totalSlimeShow[2] && totalSlimeShow[2] < 11 && totalSlime[2] >= nextSlimeShow[2])
            {
                PushToSlot(2);
            }
        }
    }

    public void UpgradeSlime03()
    {
        if (SlimeBuyCost(3) <= currentGold)
        {
            TaxCal(3);
            if (totalSlime[3] >= totalSlimeShow[3] && totalSlimeShow[3] < 11 && totalSlime[3] >= nextSlimeShow[3])
            {
                PushToSlot(3);
            }
        }
    }

    public void UpgradeSlime04()
    {
        if (SlimeBuyCost(4) <= currentGold)
        {
            TaxCal(4);
            if (totalSlime[4] >= totalSlimeShow[4] && totalSlimeShow[4] < 11 && totalSlime[4] >= nextSlimeShow[4])
            {
                PushToSlot(4);
            }

        }
    }

    public void UpgradeSlime05()
    {
        if (SlimeBuyCost(5) <= currentGold)
        {
            TaxCal(5);
            if (totalSlime[5] >= totalSlimeShow[5] && totalSlimeShow[5] < 11 && totalSlime[5] >= nextSlimeShow[5])
            {
                PushToSlot(5);
            }


        }
    }

    public void UpgradeSlime06()
    {
        if (SlimeBuyCost(6) <= currentGold)
        {
            TaxCal(6);
            if (totalSlime[6] >= totalSlimeShow[6] && totalSlimeShow[6] < 11 && totalSlime[6] >= nextSlimeShow[6])
            {
                PushToSlot(6);
            }


        }
    }

    public void UpgradeSlime07()
    {
        if (SlimeBuyCost(7) <= currentGold)
        {
            TaxCal(7);
            if (totalSlime[7] >= totalSlimeShow[7] && totalSlimeShow[7] < 11 && totalSlime[7] >= nextSlimeShow[7])
            {
                PushToSlot(7);
            }


        }
    }

    public void UpgradeSlime08()
    {
        if (SlimeBuyCost(8) <= currentGold)
        {
            TaxCal(8);
            if (totalSlime[8] >= totalSlimeShow[8] && totalSlimeShow[8] < 11 && totalSlime[8] >= nextSlimeShow[8])
            {
                PushToSlot(8);
            }


        }
    }

    public void UpgradeSlime09()
    {
        if (SlimeBuyCost(9) <= currentGold)
        {
            TaxCal(9);
            if (totalSlime[9] >= totalSlimeShow[9] && totalSlimeShow[9] < 11 && totalSlime[9] >= nextSlimeShow[9])
            {
                PushToSlot(9);
            }
        }
    }

    public void UpgradeSlime10()
    {
        if (SlimeBuyCost(10) <= currentGold)
        {
            TaxCal(10);
            if (totalSlime[10] >= totalSlimeShow[10] && totalSlimeShow[10] < 11 && totalSlime[10] >= nextSlimeShow[10])
            {
                PushToSlot(10);
            }


        }
    }

    public void UpgradeSlime11()
    {
        if (SlimeBuyCost(11) <= currentGold)
        {
            TaxCal(11);
            if (totalSlime[11] >= totalSlimeShow[11] && totalSlimeShow[11] < 11 && totalSlime[11] >= nextSlimeShow[11])
            {
                PushToSlot(11);
            }


        }
    }

    public void UpgradeSlime12()
    {
        if (SlimeBuyCost(12) <= currentGold)
        {
            TaxCal(12);
            if (totalSlime[12] >= totalSlimeShow[12] && totalSlimeShow[12] < 10 && totalSlime[12] >= nextSlimeShow[12])
            {
                PushToSlot(12);
            }


        }
    }

    /// <summary>
    /// Counts legendary flags 0–5, reports the legendary-finder achievement while any is set and
    /// unlocks at most one of tiers 91–95 per call.
    /// </summary>
    public void UnlockedLegendary()
    {
        int UnlockedLegend = 0;
        for (int i = 0; i < 6; i++)
        {
            if (legendaryUnlock[i] == true)
            {
                UnlockedLegend += 1;
            }
        }

        if (UnlockedLegend >= 1)
        {

            Social.ReportProgress(GPGSIds.achievement_legendary_finder, 100.0, (bool success) =>
                                                                {
                                                                });
        }

        //sum legendary...
        if (UnlockedLegend >= legenUnlock[1] && AchievementsUnlock[91] == false)
        {
            AchievementsUnlock[91] = true;
            StartCoroutine(UnlockAchFunc(91, 0));
        }
        else if (UnlockedLegend >= legenUnlock[2] && AchievementsUnlock[92] == false)
        {
            AchievementsUnlock[92] = true;
            StartCoroutine(UnlockAchFunc(92, 0));
        }
        else if (UnlockedLegend >= legenUnlock[3] && AchievementsUnlock[93] == false)
        {
            AchievementsUnlock[93] = true;
            StartCoroutine(UnlockAchFunc(93, 0));
        }
        else if (UnlockedLegend >= legenUnlock[4] && AchievementsUnlock[94] == false)
        {
            AchievementsUnlock[94] = true;
            StartCoroutine(UnlockAchFunc(94, 0));
        }
        else if (UnlockedLegend >= legenUnlock[5] && AchievementsUnlock[95] == false)
        {
            AchievementsUnlock[95] = true;
            StartCoroutine(UnlockAchFunc(95, 0));
        }
    }


    /// <summary>
    /// Pausing saves and resuming loads, both skipped when isTest is set.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {


        if (pauseStatus == true)
        {
            if (!isTest)
            {
                SaveGame();
            }
            pauseStatus = false;
        }
        else if (pauseStatus == false)
        {
            
            if (!isTest)
            {

                LoadGame();
            }
            pauseStatus = true;

        }

    }

    //kiem tra co hire du 12 slime chua
    public void HireSlimeCheck()
    {
        // Counts nonzero entries at indices 0–12 and reports full house only when exactly 12 are
        // nonzero.
        int SlimeHired = 0;
        for (int i = 0; i <= 12; i++)
        {
            if (totalSlime[i] != 0)
            {
                SlimeHired += 1;
            }
        }

        if (SlimeHired == 12)
        {
            Social.ReportProgress(GPGSIds.achievement_full_house, 100.0, (bool success) =>
                                                                {
                                                                });
        }
    }

    //SAVE PART
    public void SaveGame()
    {
        // Building the object is the snapshot; its initializers read every saved field from
        // instance.
        DataSave ToSave = new DataSave();
       

        // chuyen thanh Json
        string jsonSave = JsonUtility.ToJson(ToSave);

        //save local voi playprefs
        PlayerPrefs.SetString("save", jsonSave);
        // Logs the whole JSON on every save, including the five-second autosave.
        print(jsonSave);
    }

    /// <summary>
    /// Loads the JSON from PlayerPrefs and replaces the live arrays with the loaded ones. Arrays
    /// are replaced wholesale, so their lengths are whatever was saved. With no save yet, the
    /// DataSave built from the live values is kept.
    /// </summary>
    public void LoadGame()
    {
        //laod tu playpref
        string jsonSave = PlayerPrefs.GetString("save");
        // A fallback built from the live values, used when FromJson yields nothing.
        DataSave save = new DataSave();

        //chuyen tu Json ve
        save = JsonUtility.FromJson<DataSave>(jsonSave) ?? save;
        
        print(jsonSave);

        //gan data ve
        totalTap = save.totalTap;
        currentGold = save.currentGold;
        currentDiamond = save.currentDiamond;
        currentfarmLevel = save.currentfarmLevel;

        currentEXP = save.currentEXP;
        totalEXP = save.totalEXP;
        nextEXP = save.nextEXP;

        // Code elsewhere indexes these arrays up to 12, 130 and 100, so a saved array must be at
        // least that long.
        totalSlime = save.totalSlime;
        slotSlime = save.slotSlime;
        totalSlimeShow = save.totalSlimeShow;
        nextSlimeShow = save.nextSlimeShow;

        AchievementsUnlock = save.AchievementsUnlock;
        legendaryUnlock = save.legendaryUnlock;
        // noAds only affects scheduling in Start, so a value loaded here neither starts nor stops
        // the ad repeat.
        noAds = save.noAds;
        playedTime = save.playedTime;
        totalGhostClick = save.totalGhostClick;

        totalGoldTap = save.totalGoldTap;
        totalGoldSlime = save.totalGoldSlime;

        sound = save.sound;

        // The x2 boost lasts only while its coroutine runs, which shows skillIcon1.
        goldMultiply = skillIcon1.activeSelf ? save.goldMultiply : 1;
       
  

    }
}
