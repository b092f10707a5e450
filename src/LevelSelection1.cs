/*
 * Level-select page for the first set of levels: each frame a lock overlay is hidden when its
 * PlayerPrefs key is 1, and GameManager writes those keys on completion. Levels shows an
 * interstitial if one is already loaded, turns on the loading object and starts a five-second wait
 * before loading the chosen scene.
 */
using UnityEngine;
using System.Collections;

public class LevelSelection1 : MonoBehaviour {
	public GameObject loading;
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
		// The interstitial is requested here so it may be ready by the time a level button calls
		// Levels.
		admob.Admob.Instance().initAdmob("", "YOUR_ADMOB_INTERSTITIAL_ID");
		admob.Admob.Instance().loadInterstitial();

		admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(550, 80), admob.AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_NATIVE_BANNER_ID", "level2");
}
	
	// Update is called once per frame
	void Update () {
		// GetInt yields 0 for unset keys, so levels start locked; lock2 is set by completing
		// Level1.
		if (PlayerPrefs.GetInt ("lock2") == 1) {
			lock2.SetActive (false);
		} else {
			lock2.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("lock3") == 1) {
			lock3.SetActive (false);
		} else {
			lock3.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("lock4") == 1) {
			lock4.SetActive (false);
		} else {
			lock4.SetActive (true);

		}
		if (PlayerPrefs.GetInt ("lock5") == 1) {
			lock5.SetActive (false);
		} else {
			lock5.SetActive (true);

		}
	}
	public void Levels(string name){
	
		if (adBool == true && PlayerPrefs.GetInt ("ads") != 1) {
			if (admob.Admob.Instance ().isInterstitialReady ()) {
				admob.Admob.Instance ().showInterstitial ();
				adBool = false;
			} 
		
		}

		loading.SetActive (true);

		StartCoroutine (LoadLevel (name));

		
	
	}
	IEnumerator LoadLevel(string nam){
		
		yield return new WaitForSeconds (5);
		admob.Admob.Instance().removeNativeBanner("level1");
		admob.Admob.Instance().removeNativeBanner("level2");
		
		Application.LoadLevel (nam);
		yield return null;
	}
	public void Back(){
		admob.Admob.Instance().removeNativeBanner("level1");
		admob.Admob.Instance().removeNativeBanner("level2");
		Application.LoadLevel ("ModeSelection");
	}
}
