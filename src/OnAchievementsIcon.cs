using UnityEngine;
using UnityEngine.UI;

public class OnAchievementsIcon : MonoBehaviour
{
    private int intIndex;

    void Start()
    {
        intIndex = System.Int32.Parse(this.name);
    }

    // Update is called once per frame
    void Update()
    {
        if(GameManager.instance.AchievementsUnlock[intIndex] == true)
        {
            gameObject.GetComponent<Button>().interactable = true;
        }
    }
}
