/*
 * Sound toggle button. Start shows the icon and label for the current GameManager.sound, and
 * SoundChange flips the flag and updates both. The click sound plays before the flip, so it is
 * heard when turning sound off but not when turning it on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sound : MonoBehaviour {
    public Text soundText;

    void Start () {
		if(GameManager.instance.sound)
        {
            gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/sound-on");
            soundText.text = "sound : on";
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/sound-off");
            soundText.text = "sound : off";
        }
	}

    public void SoundChange() {
        SoundControl.instance.MenuSound();
        if (GameManager.instance.sound)
        {
            GameManager.instance.sound = false;
            gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/sound-off");
            soundText.text = "sound : off";

        }
        else
        {
            GameManager.instance.sound = true;
            gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/sound-on");
            soundText.text = "sound : on";
        }
	}
}
