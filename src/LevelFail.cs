/*
 * Any collision on this object fails the level: the player's engine, brake and skid sounds stop,
 * the camera's follow scripts and uiElements are switched off, and Update then circles the camera
 * around this object. Three seconds later Failed shows the fail panel and buttons, at most one
 * interstitial and a "fail2" banner.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class LevelFail : MonoBehaviour {
	public GameObject btnRestart;
	public GameObject btnMainMenu;
	public GameObject FailPanel;
	bool failed;
	public GameObject Cam;
	public GameObject player;
	public GameObject[] uiElements;
	bool once;
	bool adBool;
	bool adBool1;
	public AudioSource s1,s2,s3;


	// Use this for initialization
	void Start () {
		adBool = true;
		adBool1 = true;
		once = true;
		player = GameObject.FindGameObjectWithTag ("Player");
		admob.Admob.Instance().loadRewardedVideo("YOUR_ADMOB_REWARDED_VIDEO_ID");
		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS ); 
		Heyzap.HZInterstitialAd.Fetch ();
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		StartApp.StartAppWrapper.init();
		StartApp.StartAppWrapper.loadAd();
	}
	
	// Update is called once per frame
	void Update () {
		// Looked up by child name every frame, so the player must have children with these exact
		// names, each holding an AudioSource.
		s1 = player.transform.FindChild ("Engine Sound On AudioSource").GetComponent<AudioSource> ();
		s2 = player.transform.FindChild ("Brake Sound AudioSource").GetComponent<AudioSource> ();
		s3 = player.transform.FindChild ("Skid Sound AudioSource").GetComponent<AudioSource> ();
		if (failed == true) {
			Cam.transform.LookAt(transform);
			Cam.transform.Translate(Vector3.left * (Time.deltaTime * 1f));

			// once keeps Failed scheduled a single time. failed stays true until Failed clears it,
			// so the camera circles for those 3 seconds.
			if(once == true){
				Invoke("Failed",3);
				once=false;
			}
		}
	
	}
	
	
	void OnCollisionEnter(Collision col){
		s1.Stop ();
		s2.Stop ();
		s3.Stop ();
		admob.Admob.Instance().removeNativeBanner("game");
		failed = true;
		Cam.GetComponent<RCCCarCamera> ().enabled = false;
		Cam.GetComponent<RCCCamManager>().enabled = false;
		foreach (GameObject obj in uiElements) {
			obj.SetActive (false);
		}
	}
	void Failed(){

		failed = false;
		btnRestart.SetActive (true);
		btnMainMenu.SetActive (true);
		FailPanel.GetComponent<Animation> ().Play ("PanelAnim");
		btnRestart.GetComponent<Animation> ().Play ("Resume");
		btnMainMenu.GetComponent<Animation> ().Play ("Resume");	


		// Unlike the other screens, Heyzap is tried before Advertisement here, with StartApp last.
		if (adBool == true && PlayerPrefs.GetInt ("ads") != 1) {
			if (Heyzap.HZInterstitialAd.IsAvailable ()) {
				Heyzap.HZInterstitialAd.Show ();		
				Heyzap.HZInterstitialAd.Fetch();
				adBool = false;
			} else if (Advertisement.IsReady ()) {
				Advertisement.Show ();
				adBool = false;
			} else {
				StartApp.StartAppWrapper.showAd ();
				StartApp.StartAppWrapper.loadAd();
				adBool = false;
			}
		}

		admob.Admob.Instance ().showNativeBannerRelative (new admob.AdSize (550, 80), admob.AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_NATIVE_BANNER_ID", "fail2");

	}
}
