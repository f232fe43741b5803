/*
 * Drives an in-level screen: fades the scene in from a black panel, counts the level timer down,
 * places the steering and pedal controls, tracks damage on health bars, and switches between
 * outside and inside camera views. It reports endings to GameManager and shares the static time
 * and damageTaken with GameManager.Parked. The pauseTime flag stops the countdown during the
 * forklift sequence and after time runs out; pausing coordinates the pause and resume time-scale
 * fades.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Etceteras;

public class HUD : MonoBehaviour {
	
	/// <summary>
	/// Minutes in index 0 and seconds in index 1; Start sets 1:30.
	/// </summary>
	public static int[] time = new int[2];
	public static bool pauseTime = false;
	public static bool pausing = false;
	public static int damageTaken = 0;
	private int maxDamage = 3;
	
	private GameObject[] pedals = new GameObject[2];
	private CarCameras CarCam;
	private GameManager gm;
	private GameObject wheel;
	private GameObject Forklift;
	private Drivetrain ForkliftEngine;
	private Animation ForkAnims;
	private bool forkliftUp = false;
	private bool ForkliftPlaying = false;		
	
	private bool isLerpingHeight = false;
	
	//Timer
	private float milliseconds;
	private Text timeText;
	private string shortTime;	
	
	public GameObject[] healthbars;
	
	public GameObject blackPanel;
	
	private GameObject target;
	private bool CamToggleable= false;
		private float inDistance = 0.6f;
		private float inHeight = 0.4f;
		private float inPitch = 25f;

	// Use this for initialization
	void Start () {

        AdManager.hideBanner();

        // Play starts frozen; InitialLerp raises the time scale as the black panel fades.
        Time.timeScale = 0;
        blackPanel.SetActive(true);
		StartCoroutine(InitialLerp());

        FlurryHelper.logEvent("Start Screen");
        if (GameData.mode == 0)
        {
            FlurryHelper.logEvent("Parking - Start " + Application.loadedLevelName);
        }
        else
        {
            if (GameData.mode == 1)
            {
                // Racing scenes come after the 30 parking scenes, so scene index 33 is logged as
                // racing level 3.
                FlurryHelper.logEvent("Racing - Start " + (Application.loadedLevel - 30).ToString());
            }
            else
            {
                FlurryHelper.logEvent("Time Trial - Start 1");
            }
        }
		//Load initial settings on the HUD
		wheel = GameObject.Find("SteeringWheel");
		pedals[0] = GameObject.Find("Accel");
		pedals[1] = GameObject.Find("Brake");
		StartCoroutine(FlipToggle());
		
		//Show AdMob Banner
		GooglePlayManager.bannerView.Show();

		if(GameObject.Find("Game Manager")){
			gm = GameObject.Find("Game Manager").GetComponent<GameManager>();
		}else{
			Debug.LogError("Game Manager not found by HUD!");
		}
		
		//Load camera and vehicle information
		CarCam = GameObject.Find("Main Camera").GetComponent<CarCameras>();
		
		if(GameObject.Find("Forklift")){
			Forklift = GameObject.Find("Forklift");
			ForkAnims = GameObject.Find("Fork").GetComponent<Animation>();
			ForkliftEngine = Forklift.GetComponent<Drivetrain>();
		}
		
		//Timer 
		if(GameObject.Find("Timer Text")){
			timeText = GameObject.Find("Timer Text").GetComponent<Text>();
			time[0] = 1; time[1] = 30;
			damageTaken = 0;

			StartCoroutine("Timer");
		}
		
		ControlSwap();
	}
	
	IEnumerator InitialLerp(){

		Image panelImage = blackPanel.GetComponent<Image>();

		// Each pass waits 0.05 s of real time, adds 0.05 to the time scale and removes 0.03 alpha;
		// from full alpha that is about 30 passes, so the scale passes 1 on the way and is set
		// back to exactly 1 at the end.
		while ( panelImage.color.a > 0.1f )
		{
			Time.timeScale += 0.05f;
			panelImage.color = new Color(0,0,0,Mathf.Clamp(panelImage.color.a - 0.03f, 0, 1));
			yield return StartCoroutine(GameData.WaitFor( 0.05f ));
		}
		Time.timeScale = 1;
		blackPanel.SetActive(false);
	}
	
	public void ControlSwap()
	{
		// A stored 1 selects the alternate positions; any other value or a missing key selects the
		// default ones.
		if(PlayerPrefs.GetInt("LeftHandDrive", 0) == 1)
		{
			wheel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-670, wheel.GetComponent<RectTransform>().anchoredPosition.y);
			pedals[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(720, 110);
			pedals[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(585, 100);
		}else{
			wheel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-128, wheel.GetComponent<RectTransform>().anchoredPosition.y);
			pedals[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(75, 110);
			pedals[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(210, 100);
		}
		
		wheel.GetComponent<Steering>().Start();
	}

	IEnumerator Timer()
	{
		//Increase minutes and hours
		if(!pauseTime && !GameData.levelEnd)
		{
			// Carries whole minutes out of the seconds first, then takes one second off, borrowing
			// a minute at zero: 1:00 becomes 0:59.
			while(time[1] >= 60)
			{
				time[0]++;
				time[1] -= 60;
			}
			time[1]--;
			if(time[1] < 0)
			{
				time[1] = 59;
				time[0]--;
			}
		}

		// Reaching 0:00 ends the level through GameManager and sets pauseTime so the count stays
		// at zero.
		if(time[0] <= 0 && time[1] <= 0)
		{
			time[0] = 0;
			time[1] = 0;
			milliseconds = 0;

			gm.TimeUp();
			pauseTime = true;
		}
		
		//Beautify the time 
		shortTime = (time[0] < 10 ? "0" : string.Empty) + time[0].ToString() + ":" + (time[1] < 10 ? "0" : string.Empty) + time[1].ToString() + ":";
		
		// WaitForSeconds uses scaled time, so the countdown halts while the time scale is 0; each
		// tick starts a fresh coroutine.
		yield return new WaitForSeconds(1.0f);
		StartCoroutine(Timer());
	}
	
	void Update()
	{
		// milliseconds is the part of the current second left, counting down with frame time and
		// wrapping by adding 1 when it goes negative, e.g. -0.02 becomes 0.98.
		if(!pauseTime && !GameData.levelEnd)milliseconds -= Time.deltaTime;
		
		if(milliseconds < 0)milliseconds = 1f + milliseconds;
		
		// Substring(1) drops the leading dot from a value such as ".45"; a zero value formats as
		// ".00" and shows "00", and a value that would round to 1.00 shows "99".
		timeText.text = shortTime + Mathf.Clamp(milliseconds, 0f, .99f).ToString("#.00").Substring(1);
	}
	
	public void ToggleForklift(){
	
		StartCoroutine("ToggleFork");
	}

	public IEnumerator ToggleFork(){
		
		// ForkliftPlaying stops a second press from restarting the sequence before ForkliftReady
		// clears it.
		if(!ForkliftPlaying){
			ForkliftPlaying = true;
			ForkliftEngine.enabled = false;
			pauseTime = true;
			
			// The integer Random.Range excludes 2, so the camera swings to either side with even
			// odds.
			if(Random.Range(0, 2) == 0)
			{
				CarCam.yawAngle = 120;		
			}else{
				CarCam.yawAngle = -120;
			}
			
			CarCam.distance = 5.0f;
			CarCam.pitchAngle = -1f;			
			
			StartCoroutine(LerpHeight (CarCam.height,1.25f));		
			
			yield return new WaitForSeconds(0.5f);
			// Plays the opposite of the current fork position, then flips the flag that tracks it.
			if(forkliftUp){
				ForkAnims.Play("ForkliftDown");
			}else{
				ForkAnims.Play("ForkliftUp");
			}
			forkliftUp = !forkliftUp;
			StartCoroutine("ForkliftReady");
		}
	}
	
	/// <summary>
	/// Runs 1.5 s after the fork animation starts, returns the camera behind the vehicle and, 0.4 s
	/// later, gives back driving and the timer.
	/// </summary>
	public IEnumerator ForkliftReady(){
		yield return new WaitForSeconds(1.5f);
		
		CarCam.yawAngle = 0;
		CarCam.distance = 3.5f;	
		
		StartCoroutine(LerpHeight (CarCam.height,2f));
		yield return new WaitForSeconds(0.4f);
		ForkliftPlaying = false;
		ForkliftEngine.enabled = true;
		pauseTime = false;
	}	
	
	public IEnumerator LerpHeight(float from, float to){
		// A call made while another height lerp runs is dropped, so the camera keeps going toward
		// the earlier target.
		if(!isLerpingHeight){
			isLerpingHeight = true;
			float difference = Mathf.Abs(from - to);
			// Forty steps of 0.025 s take about one second; from 2 to 1.25 each step is 0.01875.
			// The loop stops at the first step past the target, so the height can overshoot by
			// under one step, and equal values do nothing.
			float step = difference/40.0f;	

			if(to > from)
			{
				while(CarCam.height < to){
					CarCam.height += step;
					yield return new WaitForSeconds(0.025f);
				}
			}else if(to < from)
			{
				while(CarCam.height > to){
					CarCam.height -= step;
					yield return new WaitForSeconds(0.025f);
				}
			}
			isLerpingHeight = false;
		}
	}
	
	public void Pause()
	{
		pausing = true;
		StopCoroutine(LerpTimeScale()); 
		AudioListener.volume = 0;
		StartCoroutine(LerpTimeScale());
		Application.LoadLevelAdditive("Pause");
	}
	
	public void Resume()
	{
		StopCoroutine(LerpTimeScale());
		StartCoroutine(LerpTimeScale(true));
	}
	
	/// <summary>
	/// The shared pausing flag lets a resume cut off a running pause fade and a new pause cut off a
	/// running resume.
	/// </summary>
	public static IEnumerator LerpTimeScale(bool resume = false)
	{
		GrayscaleEffect gse = GameObject.Find("Main Camera").GetComponent<GrayscaleEffect>();
		
		if(resume){
			pausing = false;
			// From 0 the scale rises 0.1 per step while the grey effect drops 0.2, so about eight
			// steps reach 0.8 before the scale is set to 1.
			while(Time.timeScale < 0.8f && !pausing)
			{
				Time.timeScale += 0.1f; 
				yield return new WaitForSeconds(0.03f);
				gse.effectAmount = Mathf.Clamp(gse.effectAmount - 0.2f, 0, 1);
				if(pausing)break;
			}
			if(!pausing)Time.timeScale = 1;
		}else if (pausing){

			// Dividing by 1.5 from 1 gives 0.67, 0.44, 0.30, 0.20, 0.13, 0.09: six steps, then the
			// scale is set to 0 if no resume came in between.
			while(Time.timeScale > 0.1f && pausing)
			{
				Time.timeScale /= 1.5f; 
				yield return new WaitForSeconds(0.03f);
				gse.effectAmount = 1;
			}
			if(pausing)Time.timeScale = 0;
			pausing = false;
		}
	}
	
	public void TakeDamage()
	{
		if (damageTaken <= maxDamage && !GameData.levelEnd)
		{
			Handheld.Vibrate();
		}
		
		// With three bars, the first hit hides bar 0 and shows bar 1, the second shows bar 2, and
		// the third reaches maxDamage and reports the vehicle broken; later hits only reach the
		// levelEnd check in Broken.
		if( damageTaken < maxDamage )healthbars[damageTaken++].SetActive(false);
		if(damageTaken < maxDamage)healthbars[damageTaken].SetActive(true);
		else if(damageTaken == maxDamage){
			gm.Broken();
		}
	}
	
	public void ResetDamage()
	{
		damageTaken = 0;
		healthbars[0].SetActive(true);
		healthbars[1].SetActive(false);
		healthbars[2].SetActive(false);
	}
	
	public void ToggleCam(bool dontShowFlurry=false)
	{
		//Dont change if player is viewing from tag cam
		if(CarCam.target.name != "Tag" && CamToggleable){
			CamToggleable = false;
			StartCoroutine(FlipToggle());
				if(!GameData.insideCam)
				{
					if(!dontShowFlurry)
					{
						// Scene indexes up to 30 are parking levels, 41 is the time trial and the
						// rest are racing levels counted from 31, e.g. 35 is Racing Level 5.
						FlurryHelper.logEvent("FP View", "Level", Application.loadedLevel <= 30 ? "Parking Level " + Application.loadedLevelName : Application.loadedLevel == 41 ? "Time Trial" : "Racing Level " + (Application.loadedLevel - 30).ToString());
                        GameData.backCam = false;
					}
                    else{
                        // A call with dontShowFlurry set flips backCam instead of clearing it.
                        GameData.backCam = !GameData.backCam;
                    }
					target = CarCam.target.gameObject;
					
					// Each vehicle has its own inside-view height, distance and pitch, picked by
					// the target's name; an unknown name keeps the values from the previous
					// switch.
					if(CarCam.target.name.Contains("Fork")){
						inDistance = 0.18f;
						inHeight = 0.7f;
						inPitch = 0;
					}else if(CarCam.target.name == "SecurityCar"){
						inHeight = 0.8f;
						inDistance = 0.01f;
						inPitch = -7;
					}else if(CarCam.target.name == "PoliceCar"){
						inDistance = -0.85f;
						inHeight = 0.85f;
						inPitch = 9.45f;
					}else if(CarCam.target.name == "Van"){
						inDistance = -1.8f;
						inHeight = 2f;
						inPitch = 5f;
					}else if(CarCam.target.name == "Staircar"){
						CarCam.yawAngle = 0;
						inDistance = -1.3f;
						inHeight = 2f;
						inPitch = 20f;
					}else if(CarCam.target.name == "CargoTruck"){
						inDistance = -3.1f;
						inHeight = 1.5f;
						inPitch = 18.5f;
					}else if(CarCam.target.name == "MiniTruck"){
						inDistance = -0.35f;
						inHeight = 1.6f;
						inPitch = 20f;
					}else if(CarCam.target.name == "FireTruck"){
						inDistance = -2.0f;
						inHeight = 1.25f;
						inPitch = 0f;
					}else if(CarCam.target.name == "Ambulance") {
						inDistance = -1.5f;
						inHeight = 1.7f;
						inPitch = 17f;
					}else{
						Debug.LogWarning("No vehicles found by Car Cameras.");
					}
			
					CarCam.mycamera = CarCameras.Cameras.FixedTo;
					// For the fork, CameraDuck is turned off on the Forklift object instead.
					if(target.name != "Fork")target.GetComponentInChildren<CameraDuck>().enabled = false;
					else GameObject.Find("Forklift").GetComponentInChildren<CameraDuck>().enabled = false;
					
					// A Forklift target is swapped for its Fork for the inside view; the outside
					// branch swaps it back.
					if(target.name == "Forklift")CarCam.target = GameObject.Find("Fork").transform;
					
					CarCam.height = inHeight;
					CarCam.distance = inDistance;
					CarCam.pitchAngle = inPitch;
					
					GameData.insideCam = true;
				}else{
					if(!dontShowFlurry)
					{
						FlurryHelper.logEvent("TP View", "Level", Application.loadedLevel <= 30 ? "Parking Level " + Application.loadedLevelName : Application.loadedLevel == 41 ? "Time Trial" : "Racing Level " + (Application.loadedLevel - 30).ToString());
					}
					target = CarCam.target.gameObject;

					if(target.name == "Fork"){
						target = GameObject.Find("Forklift");
						CarCam.target = GameObject.Find("Forklift").transform;
						
					}
					
					CarCam.mycamera = CarCameras.Cameras.SmoothLookAt;				
					CarCam.pitchAngle = 0f;
					target.GetComponentInChildren<CameraDuck>().enabled = true;
					
					GameData.insideCam = false;
				}
		}
	}
	
	IEnumerator FlipToggle ()
	{
		yield return new WaitForSeconds(1.0f);
		CamToggleable = true;
	}

	void OnLevelWasLoaded(int l){
		pauseTime = false;
	}
}
