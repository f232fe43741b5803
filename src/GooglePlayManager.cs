/*
 * Persists across scenes to own the AdMob banner and the Google Play Games sign-in. Start builds a
 * hidden banner that HUD later shows and, when online, tries to sign in; the title screen's button
 * toggles between signing in and out, and its sprite follows the signed-in state. Authentication
 * handlers are added around each attempt, and each handler removes both, so one result ends the
 * subscription.
 */
using UnityEngine;
using Etceteras;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class GooglePlayManager : MonoBehaviour {

    public static BannerView bannerView;
    public Sprite signin;
    public Sprite signout;

    public GameObject SignInBtn;

    // The title can load again with a new Managers object; the old one, whose sign-in button went
    // with the old title, goes, and the new one makes the banner again.
    private static GooglePlayManager kept;

    void Awake()
    {
        if (kept) Destroy(kept.gameObject);
        kept = this;
        PlayGameServices.setWelcomeBackToastSettings(GPGToastPlacement.BOTTOM, 0);
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Index 1 of GameData.admobId is used when the device type string contains TAB, otherwise
        // index 0.
        string adID = GameData.admobId[AndroidDeviceCheck.androidDevType().Contains("TAB") ? 1 : 0];

        // bannerView is static and outlives this object, so a banner left by an earlier manager is
        // destroyed before the new one replaces it.
        if (bannerView != null) bannerView.Destroy();
        bannerView = new BannerView(adID, AdSize.SmartBanner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        bannerView.Hide();

        if (GameManager.NetworkAvailable(false))
        {
			GPGManager.authenticationSucceededEvent += HandleauthenticationSucceededEvent;
             GPGManager.authenticationFailedEvent += HandleauthenticationFailedEvent;
			PlayGameServices.authenticate();

        }
    }

    void Update()
    {
        // Only the title scene, index 0, has the sign-in button, so its sprite is synced each
        // frame there.
        if (Application.loadedLevel == 0)
        {
            if (PlayGameServices.isSignedIn())
            {
                SignInBtn.GetComponent<Image>().sprite = signout;
            }
            else
            {
                SignInBtn.GetComponent<Image>().sprite = signin;
            }
        }
    }

    public void GoogleLogIn()
    {
        if (GameManager.NetworkAvailable())
        {
            if (PlayGameServices.isSignedIn())
            {
                GoogleLogOut();
            }
            else
            {
                FlurryAndroid.logEvent("Google Sign-In");
                if (GameManager.NetworkAvailable())
                {
                    PlayGameServices.authenticate();
                    GPGManager.authenticationSucceededEvent += HandleauthenticationSucceededEvent;
                    GPGManager.authenticationFailedEvent += HandleauthenticationFailedEvent;
                }

                // Set whether or not the attempt succeeds; GoogleLogOut clears it.
                GameData.shouldAttemptLogin = true;
            }
        }

    }

    void HandleauthenticationFailedEvent(string obj)
    {
        GPGManager.authenticationSucceededEvent -= HandleauthenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= HandleauthenticationFailedEvent;
    }

    void HandleauthenticationSucceededEvent(string obj)
    {
        SignInBtn.GetComponent<Image>().sprite = signout;

		GPGManager.authenticationSucceededEvent -= HandleauthenticationSucceededEvent;
         GPGManager.authenticationFailedEvent -= HandleauthenticationFailedEvent;
    }
    
    public void GoogleLogOut()
    {
        if (GameManager.NetworkAvailable())
        {
            PlayGameServices.signOut();
            SignInBtn.GetComponent<Image>().sprite = signin;
        }


        GameData.shouldAttemptLogin = false;
    }

}
