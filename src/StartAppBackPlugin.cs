/*
 * Loads a StartApp ad at start. When Escape is released, the app quits unless the StartApp
 * back-press handler returns true.
 */
using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour
{
    private void Start()
    {
        StartAppWrapper.loadAd();
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!StartAppWrapper.onBackPressed(gameObject.name))
                exit();
        }
    }
    private void exit()
    {
        Application.Quit();
    }

}
