using GooglePlayGames;
using UnityEngine;

public class PlayServices : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Activate makes Play Games the backend behind Social, so the calls below depend on it
        // having run.
        PlayGamesPlatform.Activate ();
    }
    
  
    //show leader boards UI in the game to check the leader boards
    public void ShowLeaderboards()
	{   
        SoundControl.instance.MenuSound();

        // The UI opens only after a successful sign-in, and a failure does nothing visible.
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Social.ShowLeaderboardUI();
            }
        });
    }  
    
    //To ShowAchievements UI
    public void ShowAchievementsGP()
    {
        SoundControl.instance.MenuSound();

        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Social.ShowAchievementsUI();
            }
        });
    }  
}
