/*
 * Steps through a time trial of parallel car and parking-spot arrays. Each NextSpot call freezes
 * the current car and retires its spot. It then activates the next car, adds its bonus seconds,
 * resets the HUD damage and sets the two lights. After the last spot, the level ends as won.
 */
using UnityEngine;
using System.Collections;

public class TimeTrialManager : MonoBehaviour {
	
	public GameObject[] parkingSpots;
 	/// <summary>
 	/// This is static, so it outlives the instance, and Start sets it back to zero for every run.
 	/// </summary>
 	public static int spot = 0;
	public Transform[] cars;
	public int[] addedSeconds;
	private Tag t;
	public CarCameras cam;
	public GameObject addedTime;
	public UnityEngine.UI.Text showSpotNo;
	public Light a;
	public Light b;
	
	// Use this for initialization
	void Start () {
		spot = 0;
		cam.target = cars[0];
		cars[0].GetComponentInChildren<CameraDuck>().Start();
		t = GameObject.Find("Tag").GetComponent<Tag>();
	}
	
	public void NextSpot() {
		FlurryHelper.logEvent("Time Trial - Win " + (spot+1));
		if(spot<(parkingSpots.Length-1)) {
			FlurryHelper.logEvent("Time Trial - Start " + (spot+2));
		}
		
		parkingSpots[spot].SetActive(false);
		cars[spot].GetComponentInChildren<CameraDuck>().enabled = false;
		// The finished car is frozen and the Tag is moved onto it before the index advances.
		cars[spot].rigidbody.isKinematic = true;
		t.gameObject.transform.position = cars[spot].position;
		if(spot < (parkingSpots.Length-1)) {
			
			GameObject.Find("HUD").GetComponent<HUD>().ResetDamage();
			// This pre-increment advances the index here, so every later line refers to the new
			// spot. That includes the first lines of BonusTime, which run inside StartCoroutine.
			parkingSpots[++spot].SetActive(true);

			StartCoroutine(BonusTime());
			// For example, after spot 0 is finished, addedSeconds[1] is added to HUD.time[1].
			HUD.time[1] += addedSeconds[spot];
			cars[spot].rigidbody.isKinematic = false;
			
			if(spot == 3) {
				cars[spot].localEulerAngles = new Vector3(0f, 15f, 0f);
				if (!PlayerPrefs.HasKey("Blaze of Glory!"))
					{
					    PlayerPrefs.SetInt("Blaze of Glory!", 1);
					    PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_BLAZE_OF_GLORY", true);
					}
			}
			if ( spot >= 9) {
				cars[spot].localEulerAngles = new Vector3(0f, 270f, 0f);
			}

			if( spot == 1) {
				a.intensity = 0.2f;
				b.intensity = 0.2f;
				a.transform.eulerAngles = new Vector3(57f, a.transform.eulerAngles.y, a.transform.eulerAngles.z);
				b.transform.eulerAngles = new Vector3(57f, b.transform.eulerAngles.y, b.transform.eulerAngles.z);
			} else if (spot == 3) {
					a.intensity = 0.2f;
					b.intensity = 0.2f;
					a.transform.eulerAngles = new Vector3(57f, a.transform.eulerAngles.y, a.transform.eulerAngles.z);
					b.transform.eulerAngles = new Vector3(57f, b.transform.eulerAngles.y, b.transform.eulerAngles.z);
			} else if (spot == 4) {
				a.gameObject.SetActive(false);
			} else {
				a.gameObject.SetActive(true);
				a.intensity = 0.5f;
				b.intensity = 1f;
				a.transform.eulerAngles = new Vector3(40f, 84f, 308f);
				b.transform.eulerAngles = new Vector3(40f, 84f, 308f);
			}
			
			StartCoroutine(t.LerpToVehicle(cars[spot]));
			// After the first car is parked, spot is 1, so this reads "1  /  10".
			showSpotNo.text = spot + "  /  10";
		} else  {
			// This runs after the final spot. The score is set to 3, the level is marked won, and
			// the end screen loads on top of this scene.
			ScoreManager.currentScore = 3f;
			GameData.levelWon = true;
			Application.LoadLevelAdditive("Level End");
		}
	}
	
	IEnumerator BonusTime() {
		addedTime.GetComponent<UnityEngine.UI.Text>().text = "+" + addedSeconds[spot] + "s";
		addedTime.SetActive(true);
		yield return new WaitForSeconds(1f);
		addedTime.SetActive(false);
	}
	
}
