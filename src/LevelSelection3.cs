/*
 * Level-select page for the third set, mapping keys lock11 to lock15 onto the fields lock1 to
 * lock5. Levels, LoadLevel and Back follow the same flow as the other selection pages.
 */
using UnityEngine;
using System.Collections;

public class LevelSelection3 : MonoBehaviour {
	public GameObject loading;
	public GameObject lock1;
	public GameObject lock2;
	public GameObject lock3;
	public GameObject lock4;
	public GameObject lock5;
	bool adBool;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		adBool = true;
		if (Main.mute == true) {
			AudioListener.pause = true;
		} else {
			AudioListener.pause = false;
		}
		admob.Admob.Instance().initAdmob("", "YOUR_ADMOB_INTERSTITIAL_ID");
		admob.Admob.Instance().loadInterstitial();
		admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(550, 80), admob.AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_NATIVE_BANNER_ID", "level2");
	}
	
	// Update is called once per frame
	void Update () {
		// Keys are ten above field numbers: completing Level13 writes lock14, which hides lock4.
		// The check repeats every frame.
		if (PlayerPrefs.GetInt ("lock11") == 1) {
			lock1.SetActive (false);
		} else {
			lock1.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("lock12") == 1) {
			lock2.SetActive (false);
		} else {
			lock2.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("lock13") == 1) {
			lock3.SetActive (false);
		} else {
			lock3.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("lock14") == 1) {
			lock4.SetActive (false);
		} else {
			lock4.SetActive (true);
			
		}
		if (PlayerPrefs.GetInt ("lock15") == 1) {
			lock5.SetActive (false);
		} else {
			lock5.SetActive (true);
			
		}
	}
	/// <summary>
	/// name must be a scene in the build; the loading object stays on for the five seconds before
	/// LoadLevel replaces the scene.
	/// </summary>
	public void Levels(string name){
	
		// The interstitial is shown only if ready, and no fallback network is tried, so adBool
		// stays true until one is shown.
		if (adBool == true && PlayerPrefs.GetInt ("ads") != 1) {
			if (admob.Admob.Instance ().isInterstitialReady ()) {
				admob.Admob.Instance ().showInterstitial ();
				adBool = false;
			} 
		}
		loading.SetActive (true);
		StartCoroutine(LoadLevel(name));

	
	}
	IEnumerator LoadLevel(string nam){
		
		yield return new WaitForSeconds (5);
		admob.Admob.Instance().removeNativeBanner("level1");
		admob.Admob.Instance().removeNativeBanner("level2");
		
		Application.LoadLevel (nam);
		yield return null;
	}
	/// <summary>
	/// Leaves through ModeSelection after clearing both selection-banner tags.
	/// </summary>
	public void Back(){
		admob.Admob.Instance().removeNativeBanner("level1");
		admob.Admob.Instance().removeNativeBanner("level2");
		Application.LoadLevel ("ModeSelection");
		}
}
