/*
 * Sets up the title scene: caps the frame rate, hides the MoPub banner, starts the analytics
 * session once per run, and seeds PlayerPrefs unlock flags, with inspector switches to wipe saved
 * progress or unlock every level.
 */
using UnityEngine;

public class Introduction : MonoBehaviour {

	public bool clearPlayerPrefs;
	public bool unlockedBuild;

	// Use this for initialization
	void Start () 
	{		
        Application.targetFrameRate = 30;

        MoPubAndroid.hideBanner(true);

        // GameData.initialized is static, so returning to this scene does not start a second
        // session.
        if (!GameData.initialized){
            FlurryHelper.StartSession("YOUR_FLURRY_API_KEY");
            GameData.initialized = true;
        }

        if (clearPlayerPrefs){
			PlayerPrefs.DeleteAll();
		}
		// The first parking and racing levels are always open.
		PlayerPrefs.SetInt("Unlocked1", 1);
		PlayerPrefs.SetInt("Unlocked31", 1);
		if (unlockedBuild){
			// Levels 1 to 40 get 3 stars each, matching the 120 total stored below.
			for (int i=1;i<41;i++){
				PlayerPrefs.SetInt("Unlocked" + i.ToString(), 1);
				PlayerPrefs.SetInt("StarsFor" + i.ToString(), 3);
			}
			PlayerPrefs.SetInt("TotalStars", 120);
		}
	}
	
	public void Chapters(){
        FlurryAndroid.logEvent("Start Game");
		Application.LoadLevel("Chapters");
	}

    public void MoreGames()
    {
        FlurryHelper.logEvent("More Games");
        if (GameManager.NetworkAvailable())
            Application.OpenURL(GameData.social[3]);
    }
}
