/*
 * Enables an achievement button once its achievement is unlocked. The index is parsed from the
 * GameObject's name, so each icon must be named with a bare integer.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnAchievementsIcon : MonoBehaviour
{
    private int achievementIndex;

    void Start()
    {
        achievementIndex = System.Int32.Parse(this.name);
    }

    // Update is called once per frame
    void Update()
    {
        // This only ever enables the button; nothing here disables it again.
        if(GameManager.instance.AchievementsUnlock[achievementIndex] == true)
        {
            gameObject.GetComponent<Button>().interactable = true;
        }
    }
}
