/*
 * Drives the in-game menus: pause, resume, restart, return to the main menu or mode selection, and
 * a settings panel for control mode and car colour. Native banners are tracked by string tags, so
 * each action removes tags that other screens may have left before showing its own. Pause shows
 * its panel at once but freezes time only two seconds later in PauseIt, after an interstitial, and
 * Resume cancels that pending call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GuiManager : MonoBehaviour {
	public GameObject btnRestart;
	public GameObject btnResume;
	public GameObject btnMainMenu;
	public GameObject PausePanel;
	public GameObject SettingPanel;
	public GameObject carBody;
	/// <summary>
	/// tilt and steering are static, so the choice persists across scene loads. The three selection
	/// methods leave at most one of them true, and both false means button controls.
	/// </summary>
	public static bool tilt;
	public static bool steering;
	public Button[] colorButtons;
	bool adBool;
	public static bool mainMenu;

	// Use this for initialization
	void Start () {
		adBool = true;
		// timeScale persists across scene loads, so a scene reloaded from the pause menu would
		// stay frozen without this reset.
		Time.timeScale = 1;
		if (Main.mute == true) {
			AudioListener.pause = true;
		} else {
			AudioListener.pause = false;
		}
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		StartApp.StartAppWrapper.init();
		StartApp.StartAppWrapper.loadAd();
		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS ); 
		Heyzap.HZInterstitialAd.Fetch ();
		// The in-game "game" banner replaces the level-selection tags "level1" and "level2".
		admob.Admob.Instance ().showNativeBannerRelative (new admob.AdSize (280, 80), admob.AdPosition.TOP_RIGHT, 0, "YOUR_ADMOB_NATIVE_BANNER_ID", "game");

		admob.Admob.Instance ().removeNativeBanner ("level1");
		admob.Admob.Instance ().removeNativeBanner ("level2");
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Application.loadedLevelName == "Level3") {
			PlayerPrefs.SetInt("lock4",1);
		}

	}

	public void Pause(){
		admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(550, 80), admob.AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_NATIVE_BANNER_ID", "pause2");

		admob.Admob.Instance().removeNativeBanner("game");
		PausePanel.SetActive (true);
		btnResume.SetActive (true);
		btnRestart.SetActive (true);
		btnMainMenu.SetActive (true);
		PausePanel.GetComponent<Animation> ().Play ("PanelAnim");
		btnResume.GetComponent<Animation> ().Play ("Resume");
		btnRestart.GetComponent<Animation> ().Play ("Resume");
		btnMainMenu.GetComponent<Animation> ().Play ("Resume");
		// The delay is in scaled time, which still runs because timeScale is set to 0 only inside
		// PauseIt.
		Invoke ("PauseIt", 2);
	}
	void PauseIt(){

		
		// Uses the same "ads" check and the same Advertisement, Heyzap, StartApp order as
		// GameManager.Completed. adBool allows one interstitial per scene load across all pauses.
		if (adBool == true && PlayerPrefs.GetInt ("ads") != 1) {
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();		
				adBool = false;
			} else if (Heyzap.HZInterstitialAd.IsAvailable ()) {
				Heyzap.HZInterstitialAd.Show ();
				Heyzap.HZInterstitialAd.Fetch ();
				adBool = false;
			} else {
				StartApp.StartAppWrapper.showAd ();
				StartApp.StartAppWrapper.loadAd();
				adBool = false;
			}
		}


		// Resume must set timeScale back to 1, or the game stays frozen. Resume pressed within the
		// 2-second delay cancels PauseIt.
		Time.timeScale = 0;
	}
	public void Resume(){
		CancelInvoke ("PauseIt");
		Time.timeScale = 1;
		admob.Admob.Instance().removeNativeBanner("pause1");
		admob.Admob.Instance().removeNativeBanner("pause2");
		// The "game" banner comes back at the bottom centre, not at the top-right position used in
		// Start.
		admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(280, 80), admob.AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_NATIVE_BANNER_ID", "game");
		
		PausePanel.SetActive (false);
		btnResume.SetActive (false);
		btnRestart.SetActive (false);
		btnMainMenu.SetActive (false);
	}
	public void Next(){
	
		admob.Admob.Instance().removeNativeBanner("com1");
		admob.Admob.Instance().removeNativeBanner("com2");
		Application.LoadLevel ("ModeSelection");
	}
	public void OnMainMenu(){
		mainMenu = true;
		admob.Admob.Instance().removeNativeBanner("fail1");
		admob.Admob.Instance().removeNativeBanner("fail2");
		admob.Admob.Instance().removeNativeBanner("com1");
		admob.Admob.Instance().removeNativeBanner("com2");
		admob.Admob.Instance().removeNativeBanner("pause1");
		admob.Admob.Instance().removeNativeBanner("pause2");

		Application.LoadLevel ("Main");
	
	}
	/// <summary>
	/// Reloads the current scene by index; its Start then resets timeScale and shows the "game"
	/// banner again.
	/// </summary>
	public void Restart(){
		admob.Admob.Instance().removeNativeBanner("fail1");
		admob.Admob.Instance().removeNativeBanner("fail2");
		admob.Admob.Instance().removeNativeBanner("com1");
		admob.Admob.Instance().removeNativeBanner("com2");
		admob.Admob.Instance().removeNativeBanner("pause1");
		admob.Admob.Instance().removeNativeBanner("pause2");
		Application.LoadLevel (Application.loadedLevel);
	}
	public void Setting(){
		admob.Admob.Instance().removeNativeBanner("game");

		SettingPanel.SetActive (true);
		SettingPanel.GetComponent<Animation> ().Play ("PanelAnim");

	}
	public void TiltSelected(){
		tilt = true;
		steering = false;
	}
	public void SteeringSelected(){
		steering = true;
		tilt = false;
	}
	public void ButtonsSelected(){
		steering = false;
		tilt = false;
	}
	/// <summary>
	/// buttonNumber indexes colorButtons and must be within its length; the car body takes that
	/// button's Image colour.
	/// </summary>
	public void ColorCar(int buttonNumber){
		carBody.GetComponent<MeshRenderer> ().material.color = colorButtons [buttonNumber].GetComponent<Image> ().color;

	}
	public void Back(){
		SettingPanel.SetActive (false);
	}
}
