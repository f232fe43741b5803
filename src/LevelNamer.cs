/*
 * Labels a level button from its parent's name and maps racing buttons to their scene numbers. It
 * locks buttons whose level is not unlocked and fills one star per stored star.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelNamer : MonoBehaviour {

	public Sprite activeStar;
	public Transform[] stars;
	public GameObject Lock;

	// Use this for initialization
	void Start () {
		string levelString = gameObject.transform.parent.name;
	
		GetComponent<Text> ().text = "Level   " + levelString;
	
		// Racing button 5 reads level 35 and button 10 reads 40, matching the racing scene names.
		if (GameData.mode == 1) {
			if (levelString == "10") {
				levelString = "40";
			} else {
				levelString = "3" + levelString;
			}
		}
		
		if (PlayerPrefs.GetInt ("Unlocked" + levelString, 0) == 0) {
			GetComponentInParent<Button>().interactable = false;
			Lock.SetActive (true);
			// Needs at least three entries in stars; the StarsFor count below must not exceed its
			// length.
			for (int i = 0; i < 3; i++) {
				stars[i].gameObject.SetActive (false);
			}
		}

		if(PlayerPrefs.HasKey ("StarsFor" + levelString)) {
			for(int i = 0; i < PlayerPrefs.GetInt("StarsFor" + levelString); i++) {
				stars[i].gameObject.GetComponent<Image>().sprite = activeStar;
			}
		}
	}
}
