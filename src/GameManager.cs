/*
 * Each frame this measures how far the Player is from carParkPoint, fills ParkingBar while the car
 * stays within 0.5 units and drains it otherwise. A full bar counts as a completed park: the
 * camera's follow scripts and uiElements are switched off and the camera circles the car. On the
 * first full frame of the scene it writes the level's unlock key, reports achievement progress and
 * adds a 100-point score bonus. Completed runs three seconds later to show the completion panel,
 * swap the native banner and show at most one interstitial.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour {
	public float distance;
	public GameObject Player;
	public GameObject Cam;
	public Transform carParkPoint;
	public Image  ParkingBar;
	public Image parkingImg;
	public GameObject[] uiElements;
	/// <summary>
	/// Gates the one-time reward block; it is set only in Start, so each scene load rewards once.
	/// </summary>
	bool once;
	public GameObject btnRestart;
	public GameObject btnMainMenu;
	public GameObject btnNext;
	public GameObject CompletePanel;
	/// <summary>
	/// Raised on the completion frame; the next Update writes its unlock keys and lowers it again.
	/// </summary>
	bool complete;
	public static bool forRating;
	bool adBool;


	// Use this for initialization
	void Start () {
		adBool = true;
		forRating = false;
		complete = false;
		once = true;
		// Update reads Player's position every frame, so an object tagged Player must be in the
		// scene when Start runs.
		Player = GameObject.FindGameObjectWithTag ("Player");
		parkingImg.enabled = false;
		ParkingBar.fillAmount = 0;
		// The ad SDKs are started and an interstitial is fetched or loaded here, so one has time
		// to become ready before Completed checks for it.
		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS ); 
		Heyzap.HZInterstitialAd.Fetch ();
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		StartApp.StartAppWrapper.init();
		StartApp.StartAppWrapper.loadAd();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (complete == true) {
			if (Application.loadedLevelName == "Level3") {
				PlayerPrefs.SetInt("lock4",1);
			}
			if (Application.loadedLevelName == "Level8") {
				PlayerPrefs.SetInt("lock9",1);
			}
			if (Application.loadedLevelName == "Level13") {
				PlayerPrefs.SetInt("lock14",1);
			}

			complete = false;
		}
		distance = Vector3.Distance (Player.transform.position, carParkPoint.transform.position);
		// Inside the radius the bar gains 0.01 per frame, so filling from 0 takes 100 frames
		// (about 1.7 s at 60 fps). Outside it loses 0.07 per frame, so a full bar empties in about
		// 15 frames. Image.fillAmount is clamped to 0..1, so neither end overshoots.
		if (distance <= 0.5f) {
			parkingImg.enabled = true;
			ParkingBar.fillAmount += 0.01f ;
		} else if (ParkingBar.fillAmount > 0) {
			ParkingBar.fillAmount -= 0.07f;
		
		} else {
			parkingImg.enabled = false;
		}
		// This block runs on every frame the bar is full, not just the first; once limits the
		// reward writes below to a single pass.
		if (ParkingBar.fillAmount >= 1) {
			if (Application.loadedLevelName == "Level3") {
				PlayerPrefs.SetInt("lock4",1);
			}
			if (Application.loadedLevelName == "Level8") {
				PlayerPrefs.SetInt("lock9",1);
			}
			if (Application.loadedLevelName == "Level13") {
				PlayerPrefs.SetInt("lock14",1);
			}
			// The follow scripts are disabled so they do not override the LookAt and Translate
			// below.
			Cam.GetComponent<RCCCarCamera> ().enabled = false;
			Cam.GetComponent<RCCCamManager>().enabled = false;
			foreach (GameObject obj in uiElements) {
				obj.SetActive (false);
			}
			Cam.transform.LookAt (Player.transform);
			// Moving left in the camera's own space at 1 unit per second, while re-aiming at the
			// car each frame, makes the camera circle the car.
			Cam.transform.Translate (Vector3.left * (Time.deltaTime * 1f));
			
			if (once == true) {

				// Completing LevelN unlocks lockN+1, and Level2 also sets lock4. Level2, 4, 6, 8,
				// 10, 12, 14, 16, 17 and 19 also report an achievement at 100 percent. Any scene
				// name outside Level1 to Level19 falls to default and unlocks nothing.
				switch(Application.loadedLevelName){
				case "Level1":  PlayerPrefs.SetInt("lock2",1);
					break;
				case "Level2": PlayerPrefs.SetInt("lock3",1);
								PlayerPrefs.SetInt("lock4",1);
					Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_1", 100.0f, (bool success) => {
						if(success){
						Debug.Log("1st achievement Success");
						}else{
						Debug.Log("1st achievement Failed");
						}
					});
					break;
				case "Level3": PlayerPrefs.SetInt("lock4",1);
						break;
				case "Level4": PlayerPrefs.SetInt("lock5",1);
					Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_2", 100.0f, (bool success) => {
						if(success){
						Debug.Log("1st achievement Success");
						}else{
						Debug.Log("1st achievement Failed");
						}
					});
						break;
				case "Level5": PlayerPrefs.SetInt("lock6",1);
						break;
				case "Level6": PlayerPrefs.SetInt("lock7",1);
					Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_3", 100.0f, (bool success) => {
						if(success){
						Debug.Log("1st achievement Success");
						}else{
						Debug.Log("1st achievement Failed");
						}
					});
						break;
				case "Level7": PlayerPrefs.SetInt("lock8",1);
						break;
				case "Level8": PlayerPrefs.SetInt("lock9",1);
					Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_4", 100.0f, (bool success) => {
						if(success){
						Debug.Log("1st achievement Success");
						}else{
						Debug.Log("1st achievement Failed");
						}
					});
						break;
				case "Level9": PlayerPrefs.SetInt("lock10",1);
						break;
				case "Level10": PlayerPrefs.SetInt("lock11",1);
					Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_5", 100.0f, (bool success) => {
						if(success){
						Debug.Log("1st achievement Success");
						}else{
						Debug.Log("1st achievement Failed");
						}
					});
						break;
				case "Level11": PlayerPrefs.SetInt("lock12",1);
						break;
				case "Level12": PlayerPrefs.SetInt("lock13",1);
					Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_6", 100.0f, (bool success) => {
						if(success){
						Debug.Log("1st achievement Success");
						}else{
						Debug.Log("1st achievement Failed");
						}
					});
						break;
				case "Level13": PlayerPrefs.SetInt("lock14",1);
						break;
				case "Level14": PlayerPrefs.SetInt("lock15",1);
					Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_7", 100.0f, (bool success) => {
						if(success){
						Debug.Log("1st achievement Success");
						}else{
						Debug.Log("1st achievement Failed");
						}
					});
						break;
				case "Level15": PlayerPrefs.SetInt("lock16",1);
						break;
				case "Level16": PlayerPrefs.SetInt("lock17",1);
					Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_8", 100.0f, (bool success) => {
						if(success){
						Debug.Log("1st achievement Success");
						}else{
						Debug.Log("1st achievement Failed");
						}
					});
						break;
				case "Level17": PlayerPrefs.SetInt("lock18",1);
					Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_9", 100.0f, (bool success) => {
						if(success){
						Debug.Log("1st achievement Success");
						}else{
						Debug.Log("1st achievement Failed");
						}
					});
						break;
				case "Level18": PlayerPrefs.SetInt("lock19",1);
						break;
				case "Level19": PlayerPrefs.SetInt("lock20",1);
					Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_10", 100.0f, (bool success) => {
						if(success){
						Debug.Log("1st achievement Success");
						}else{
						Debug.Log("1st achievement Failed");
						}
					});
						break;

						default: break;
					}
				if (Application.loadedLevelName == "Level3") {
					PlayerPrefs.SetInt("lock4",1);
				}
				if (Application.loadedLevelName == "Level8") {
					PlayerPrefs.SetInt("lock9",1);
				}
				if (Application.loadedLevelName == "Level13") {
					PlayerPrefs.SetInt("lock14",1);
				}
				// GetInt returns 0 for a missing key, so the first completion stores 100 and the
				// second 200.
				PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 100);
				forRating = true;
				complete = true;
				Invoke ("Completed", 3);
				once = false;
			}
		}
		
	}
	void Completed(){
		if (Application.loadedLevelName == "Level3") {
			PlayerPrefs.SetInt("lock4",1);
		}
		if (Application.loadedLevelName == "Level8") {
			PlayerPrefs.SetInt("lock9",1);
		}
		if (Application.loadedLevelName == "Level13") {
			PlayerPrefs.SetInt("lock14",1);
		}

		// The "com2" banner replaces the "game" one; GuiManager's Next, Restart and OnMainMenu
		// remove the com tags when leaving.
		admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(550, 80), admob.AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_NATIVE_BANNER_ID", "com2");

		admob.Admob.Instance().removeNativeBanner("game");
		CompletePanel.GetComponent<Animation> ().Play ("PanelAnim");
		btnMainMenu.SetActive (true);
		btnNext.SetActive (true);
		btnRestart.SetActive (true);
		btnNext.GetComponent<Animation> ().Play ("Resume");
		btnRestart.GetComponent<Animation> ().Play ("Resume");
		btnMainMenu.GetComponent<Animation> ().Play ("Resume");	
		// A stored "ads" value of 1 skips every interstitial. Otherwise Advertisement is tried
		// first, then Heyzap, and StartApp is shown without a readiness check. adBool drops in
		// every branch, so a second call in the same scene shows nothing.
		if (adBool == true && PlayerPrefs.GetInt ("ads") != 1) {
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();		
				adBool = false;
			} else if (Heyzap.HZInterstitialAd.IsAvailable ()) {
				Heyzap.HZInterstitialAd.Show ();
				Heyzap.HZInterstitialAd.Fetch ();
				adBool = false;
			} else {
				StartApp.StartAppWrapper.showAd();
				StartApp.StartAppWrapper.loadAd();
				adBool = false;
			}
		}
	}
}
