/*
 * Builds the achievement grid at start: it clones the achObj template 100 times under this object
 * and names each clone by its number. Each clone gets the matching sprite from Resources, and only
 * unlocked achievements can be pressed; gi ends up holding the last clone.
 */
using UnityEngine;
using UnityEngine.UI;

public class Achievements : MonoBehaviour {

    public GameObject achObj; //แมส์ใส่ button ที่แสดงความสำเร็จ
    public Sprite testtt;
	public GameObject gi;
    
	void Start () { //Start ความสำเร็จ
        StartAchievementsIcon();
	}
    //เมธอดสำหรับแสดงไอคอนความสำเร็จ
    public void StartAchievementsIcon()
    {
        // Ids run 1 to 100, so AchievementsUnlock needs at least 101 entries; index 0 is never
        // read here.
        for (int i = 1; i <= 100; i++)
        {
            gi = Instantiate(achObj);
            gi.SetActive(true);
            gi.transform.parent = transform;
            gi.transform.name = "" + i;
            gi.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            gi.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Achievements/" + i);

            if (GameManager.instance.AchievementsUnlock[i] == true) // ถ้ามีความสำเร็จตัวนั้นๆ
            {
				gi.GetComponent<Button>().interactable = true; // ให้กดปุ่มได้
            }
            else
            {
				gi.GetComponent<Button>().interactable = false; // กลับกัน
            }
        }
    }
}
