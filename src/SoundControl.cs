/*
 * Singleton, assigned in Awake, that holds the game's audio sources. Every play method checks
 * GameManager.sound and stays silent when it is off. Callers reach it through the static instance,
 * which stays null until this Awake has run.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour
{
    public static SoundControl instance;
    public AudioSource[] clickSound;
    public AudioSource achievementsSound;
    public AudioSource menuSound;
    public AudioSource upgradeSound;
    public AudioSource ghostSound;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    public void PlayClickSound()
    {
        if (GameManager.instance.sound)
        {
            // The index is 0 to 2, so clickSound needs at least three sources; the random pick
            // varies the click sound.
            int rand = Random.Range(0, 3);
            clickSound[rand].Play();
        }
    }

    public void AchievementsSound()
    {
        if (GameManager.instance.sound)
        {
            achievementsSound.Play();
        }
    }

    public void MenuSound()
    {
        if (GameManager.instance.sound)
        {
            menuSound.Play();
        }
    }

    public void UpgradeSound()
    {
        if (GameManager.instance.sound)
        {
            upgradeSound.Play();
        }
    }

    public void GhostSound()
    {
        if (GameManager.instance.sound)
        {
            ghostSound.Play();
        }
    }
}
