/*
 * A ghost that drifts sideways at a fixed speed while its vertical speed eases toward +1 or -1,
 * turning at y = ±1.5; it is destroyed when clicked or once x passes ±5.5. A click plays a sound,
 * advances the ghost-click achievements, rolls a rare legendary unlock, and then either collects a
 * reward at once or opens an ad offer. Every exit flips GameManager.spawnWay, which GhostSpawn
 * reads to choose the spawner for the next ghost.
 */
using UnityEngine;
using UnityEngine.UI;

public class GhostMove : MonoBehaviour
{
    [SerializeField]
    public float speed, direction;
    public GameObject detailText;
    /// <summary>
    /// True while direction is easing toward +1 (upward), false while easing toward -1.
    /// </summary>
    public bool moveDir;
    void OnMouseUp()
    {
        SoundControl.instance.GhostSound();
        GameManager.instance.totalGhostClick++;
        
        // The else-if chain unlocks at most one tier per click. For example, if the count has
        // passed ghostClick[2] but 86 is still locked, this click unlocks only 86, and 87 waits
        // for a later click. The coroutine runs on GameManager because this object is destroyed at
        // the end of this method, which would stop a coroutine started here.
        if (GameManager.instance.totalGhostClick >= GameManager.instance.ghostClick[1] && GameManager.instance.AchievementsUnlock[86] == false)
        {
            GameManager.instance.AchievementsUnlock[86] = true;
            GameManager.instance.StartCoroutine(GameManager.instance.UnlockAchFunc(86, 0));
        }
        else if(GameManager.instance.totalGhostClick >= GameManager.instance.ghostClick[2] && GameManager.instance.AchievementsUnlock[87] == false)
        {
            GameManager.instance.AchievementsUnlock[87] = true;
            GameManager.instance.StartCoroutine(GameManager.instance.UnlockAchFunc(87, 0));
        }
        else if (GameManager.instance.totalGhostClick >= GameManager.instance.ghostClick[3] && GameManager.instance.AchievementsUnlock[88] == false)
        {
            GameManager.instance.AchievementsUnlock[88] = true;
            GameManager.instance.StartCoroutine(GameManager.instance.UnlockAchFunc(88, 0));
        }
        else if (GameManager.instance.totalGhostClick >= GameManager.instance.ghostClick[4] && GameManager.instance.AchievementsUnlock[89] == false)
        {
            GameManager.instance.AchievementsUnlock[89] = true;
            GameManager.instance.StartCoroutine(GameManager.instance.UnlockAchFunc(89, 0));
        }
        else if (GameManager.instance.totalGhostClick >= GameManager.instance.ghostClick[5] && GameManager.instance.AchievementsUnlock[90] == false)
        {
            GameManager.instance.AchievementsUnlock[90] = true;
            GameManager.instance.StartCoroutine(GameManager.instance.UnlockAchFunc(90, 0));
        }

        // Random.value lies in [0,1], so this is roughly a 1-in-10,000 chance per click; the
        // legendaryUnlock[5] flag limits it to one unlock.
        float randLegend = Random.value;
        if (randLegend > 0.9999 && GameManager.instance.legendaryUnlock[5] == false)
        {
            print(randLegend);
            GameManager.instance.legendaryUnlock[5] = true;
            GameManager.instance.StartCoroutine(GameManager.instance.UnlockAchFunc(1, 1));
            GameManager.instance.SlimeShowFunc();
        }
        GameManager.instance.UnlockedLegendary();

        // Without ads the reward is collected at once; otherwise the ad panel is shown and
        // DetailText fills in its offer.
        if (GameManager.instance.noAds)
        {
            GUI.instance.CollectRewards(); 
        }
        else
        {         
            GUI.instance.ViewAds();
            DetailText();
        }

        // The same toggle runs when a ghost leaves the screen, so spawnWay flips once per ghost
        // however it ends.
        if (GameManager.instance.spawnWay)
        {
            GameManager.instance.spawnWay = false;
        }
        else
        {
            GameManager.instance.spawnWay = true;
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Chooses the ad reward and writes its text into the panel. The odds are 50% gold (type 1),
    /// 25% one diamond (type 2) and 25% two diamonds (type 3), because integer Random.Range
    /// excludes its upper bound.
    /// </summary>
    public void DetailText()
    {
        detailText = GameObject.Find("Canvas/Ads Panel/view_ads/Text");
        int randGet = Random.Range(0, 2);
        if (randGet == 0)
        {
            GUI.instance.rewardsType = 1;
            int goldPerSecond = 0;
            // Sums the gold income over indices 1 to 12, so both arrays need at least 13 elements.
            for (int i = 1; i <= 12; i++)
            {
                goldPerSecond += GameManager.instance.totalSlime[i] * GameManager.instance.goldperSlime[i];
            }
            // Worked example: three slimes at 20 gold each give 60 per second, so the reward is
            // 60*10 + 5000 = 5600.
            int rewardsGold = (goldPerSecond * 10) + 5000;
            detailText.GetComponent<Text>().text = "View ads to get " + GameManager.instance.GoldMod(rewardsGold);
        }
        else
        {
            int randCoin = Random.Range(0, 2);
            if (randCoin == 0)
            {
                GUI.instance.rewardsType = 2;
                detailText.GetComponent<Text>().text = "View ads to get 1 diamonds";
            }
            else
            {
                GUI.instance.rewardsType = 3;
                detailText.GetComponent<Text>().text = "View ads to get 2 diamonds";
            }

        }
    }
    void Update()
    {

        if(moveDir)
        {
            // With t = deltaTime, each frame closes about that fraction of the gap (about 1.7% at
            // 60 fps), so the ghost turns smoothly instead of snapping.
            direction = Mathf.Lerp(direction, 1f, 1f * Time.deltaTime);
        }
        else
        {
            direction = Mathf.Lerp(direction, -1f, 1f * Time.deltaTime);
        }

        // Because the easing is gradual, the ghost can overshoot ±1.5 a little before it turns
        // back.
        if ((transform.position.y <= -1.5))
        {
            moveDir = true;
        }
        else if ((transform.position.y >= 1.5) )
        {
            moveDir = false;
        }

      
        // Translate without a Space argument moves in local space.
        transform.Translate(speed * Time.deltaTime, direction * Time.deltaTime, 0);

        // Leaving the screen flips spawnWay just as a click does, so the alternation keeps going.
        if ((transform.position.x <= -5.5) || (transform.position.x >= 5.5))
        {
            if (GameManager.instance.spawnWay)
            {
                GameManager.instance.spawnWay = false;
            }
            else
            {
                GameManager.instance.spawnWay = true;
            }

            Destroy(gameObject);
        }
    }
}
