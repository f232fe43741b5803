/*
 * Shows the level number and a loading tip, picking a new tip every 0.6 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingTips : MonoBehaviour {
	
	private string[] tips;
	private int lastTip;

	public Text levelNumber;

	void Awake () {
		tips = new string[] {
			"Preparing   for   take-off",
			"Selecting   pilot",
			"Loading   cargo",
			"Taxiing   to   runway",
			"Serving   refreshments",
			"Waiting   for   traffic",
			"Estimating   weather",
			"Calculating   flight time",
			"Looking   for   luggage",
			"Clearing   customs",
			"Passing   security",
			"Buckling   seatbelts"
		};
	}
	
	/// <summary>
	/// Restarts itself after each wait, so the level text is re-parsed on every cycle.
	/// </summary>
	IEnumerator Start () {
		int l = int.Parse (GameData.currentLevel);
		// Racing numbers 31 to 40 drop by 30, and anything above 40 shows as 1: 35 shows as 05 and
		// 41 as 01.
		l = (l > 40) ? 1 : (l > 30) ? l-30 : l;
		levelNumber.text = "Level   " + ((l < 10) ? "0" : "") +  l;
		int tipNo = Random.Range (0, tips.Length);
		// Re-rolls until the tip differs from the last one. lastTip starts at 0, so tip 0 never
		// shows first.
		while (tipNo == lastTip) {
			tipNo = Random.Range (0, tips.Length);
		}
		lastTip = tipNo;
		gameObject.GetComponent<Text> ().text = tips [tipNo];
		yield return new WaitForSeconds (.6f);
		StartCoroutine (Start ());
	}
}
