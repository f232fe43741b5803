/*
 * Shows a star count out of 120 in a UI Text. Start reads the last shown count and the saved total
 * from PlayerPrefs. If the total is higher, UpdateStars counts up one star at a time in yellow and
 * saves progress after each step.
 */
using UnityEngine;
using System.Collections;

public class StarDisplay : MonoBehaviour {

	private int initialStars;
	private int totalStars;
	private UnityEngine.UI.Text startext;

	void Start () {
		startext = gameObject.GetComponent<UnityEngine.UI.Text>();
		initialStars = PlayerPrefs.GetInt ("StarsToShow",0);
		totalStars = PlayerPrefs.GetInt ("TotalStars",0);
		if (totalStars > initialStars) {
			StartCoroutine (UpdateStars ());	
		} else {
			startext.text = totalStars.ToString () + " / 120";
		}
	}

	IEnumerator UpdateStars () {
		startext.text = initialStars.ToString () + " / 120";

		if (GameObject.Find ("Level End UI")) {
				// The int difference is divided by a float. Five new stars wait 0.4 + 5/1.4, about
				// 3.97 seconds.
				yield return new WaitForSeconds (0.4f + (totalStars - initialStars) / 1.4f);		
		}

		while (initialStars < totalStars){
			startext.text = "<color=#ffff00ff>" + (initialStars++).ToString() + "</color> / 120";
			yield return StartCoroutine(GameData.WaitFor(0.2f));
			PlayerPrefs.SetInt ("StarsToShow",initialStars);
		}

		yield return StartCoroutine(GameData.WaitFor(0.3f)); 
		startext.text = totalStars.ToString () + " / 120";
	}
}
