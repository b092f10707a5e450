// The jobs of the scripts in src/, each in a scene as the host builds it, run frame by frame.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using admob;
using Heyzap;
using StartApp;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so the constructor runs before every one. The engine,
/// prefs and ad flags are static, which is why the assembly attribute above turns off parallel
/// runs.
/// </summary>
public class JobTests {
	/// <summary>
	/// Everything the engine prints goes to the console, so it lands here once the constructor
	/// redirects the console.
	/// </summary>
	StringWriter log = new StringWriter ();

	// Prefs, time, the ad networks and the scripts' static flags start afresh.
	public JobTests () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		AudioListener.pause = false;
		Screen.sleepTimeout = 0;
		Application.hasQuit = false;
		Advertisement.loaded = HZInterstitialAd.loaded = StartAppWrapper.loaded = AppLovin.loaded = false;
		Admob.Instance ().interstitialLoaded = false;
		Admob.Instance ().banners.Clear ();
		Main.mute = GuiManager.tilt = GuiManager.steering = GuiManager.mainMenu = GameManager.forRating = false;
		// Loads then build the example's scenes, as they do in the host.
		Engine.build = Scenes.Build;
		// Redirected last, so any lines the resets above print, such as time running, stay out of
		// this test's log.
		Console.SetOut (log);
	}

	void Frame () {
		// A load takes effect at the end of a frame, so a second frame runs the new scene's Awake
		// and Start before the test goes on.
		if (Engine.Frame ()) Engine.Frame ();
	}
	void Load (string scene) {
		Application.LoadLevel (scene);
		Frame ();
	}
	void Wait (float seconds) {
		// Sixty frames a second, rounded: Wait(1.9f) runs 114 frames and Wait(0.05f) runs three.
		for (int n = (int)Math.Round (seconds * 60); n > 0; n--) Frame ();
	}
	static T Find<T> () where T : Component => Engine.Find<T> ();
	/// <summary>
	/// Unlike GameObject.Find, this also finds hidden objects, so a test can check that an object
	/// is hidden.
	/// </summary>
	static GameObject Obj (string name) => Engine.objects.Find (o => o.name == name);
	static void Drive (float z) => GameObject.FindGameObjectWithTag ("Player").transform.position = new Vector3 (0, 0, z);
	static void Hit () => Engine.Collide (Find<LevelFail> ().gameObject);
	/// <summary>
	/// Searches the whole log since the test began, so a line printed earlier still counts.
	/// </summary>
	bool Saw (string line) => log.ToString ().Contains (line);
	/// <summary>
	/// Counts shown interstitials of every network together.
	/// </summary>
	int AdsShown () => Regex.Matches (log.ToString (), "interstitial shows").Count;
	/// <summary>
	/// True while an AdMob banner of that name is shown and not yet removed.
	/// </summary>
	static bool Banner (string tag) => Admob.Instance ().banners.Contains (tag);

	[Fact]
	public void ParkingCompletesTheLevel () {
		Load ("Level1");
		var cam = Obj ("Camera").transform;
		var start = cam.position;
		// Puts the car on the park point, ten units ahead.
		Drive (10);
		Wait (2);
		// Two seconds on the point are enough for the unlock and the score of 100.
		Assert.Equal (1, PlayerPrefs.GetInt ("lock2"));
		Assert.Equal (100, PlayerPrefs.GetInt ("score"));
		Assert.False (Find<RCCCarCamera> ().enabled || Find<RCCCamManager> ().enabled || Obj ("Accelerator").activeSelf);
		Assert.NotEqual (start, cam.position);
		// The camera has turned to face the park point: its forward matches the direction to (0,
		// 0, 10) within 0.01.
		Assert.True (Vector3.Distance (cam.forward, (new Vector3 (0, 0, 10) - cam.position).normalized) < 0.01f);
		Assert.False (Saw ("Complete panel plays PanelAnim"));
		Wait (3);
		// The complete panel plays only between 2 s and 5 s after parking, with the Next button's
		// animation.
		Assert.True (Saw ("Complete panel plays PanelAnim") && Saw ("Next plays Resume"));
		Assert.True (Obj ("Next").activeSelf && Obj ("Restart").activeSelf && Obj ("Main menu").activeSelf);
		// The game banner has been swapped for com2.
		Assert.True (Banner ("com2") && !Banner ("game"));
		Assert.True (Saw ("Unity Ads interstitial shows"));
		Assert.Equal (1, AdsShown ());
	}

	[Fact]
	public void CrashFailsTheLevel () {
		Load ("Level1");
		Hit ();
		Frame ();
		// Each of the car's three sounds is stopped by the crash.
		Assert.True (Saw ("Engine Sound On AudioSource stopped") && Saw ("Brake Sound AudioSource stopped") && Saw ("Skid Sound AudioSource stopped"));
		Assert.False (Banner ("game") || Find<RCCCarCamera> ().enabled || Find<RCCCamManager> ().enabled || Obj ("Accelerator").activeSelf);
		Wait (3);
		// The fail panel, the two buttons, the Heyzap ad and the fail2 banner all come within
		// three seconds of the crash.
		Assert.True (Saw ("Fail panel plays PanelAnim") && Obj ("Restart").activeSelf && Obj ("Main menu").activeSelf);
		Assert.True (Saw ("Heyzap interstitial shows") && Banner ("fail2"));
		Assert.Equal (1, AdsShown ());
	}

	[Fact]
	public void PauseFreezesTimeTwoSecondsLaterAndResumeUnfreezes () {
		Load ("Level1");
		var gui = Find<GuiManager> ();
		gui.Pause ();
		Assert.True (Obj ("Pause panel").activeSelf && Obj ("Resume").activeSelf && Saw ("Pause panel plays PanelAnim"));
		Assert.True (Banner ("pause2"));
		// 114 frames fall short of 2 s, so time still runs and no ad has shown; six more frames
		// reach 120, and both then happen.
		Wait (1.9f);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, AdsShown ());
		Wait (0.1f);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (1, AdsShown ());
		gui.Resume ();
		Assert.Equal (1, Time.timeScale);
		Assert.False (Obj ("Pause panel").activeSelf || Obj ("Resume").activeSelf);
		Assert.True (Banner ("game") && !Banner ("pause2"));
		// Resume within the 2 s: the freeze does not follow.
		gui.Pause ();
		Wait (1);
		gui.Resume ();
		Wait (2);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void NextMainMenuAndRestartLeaveOrReplay () {
		Load ("Level3");
		var gui = Find<GuiManager> ();
		gui.Pause ();
		// Restart reloads Level3, so the GuiManager found after it is a new object and the pause
		// banner is gone.
		gui.Restart ();
		Frame ();
		Assert.Equal ("Level3", Application.loadedLevelName);
		Assert.NotSame (gui, Find<GuiManager> ());
		Assert.False (Banner ("pause2"));
		Wait (3);
		Assert.Equal (1, Time.timeScale);
		Find<GuiManager> ().OnMainMenu ();
		Frame ();
		Assert.Equal ("Main", Application.loadedLevelName);
		Assert.True (GuiManager.mainMenu);
		Load ("Level3");
		Find<GuiManager> ().Next ();
		Frame ();
		// Next goes to ModeSelection, a scene the example builds nothing for, so only its name is
		// checked.
		Assert.Equal ("ModeSelection", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsSetSteeringAndColour () {
		Load ("Level1");
		var gui = Find<GuiManager> ();
		gui.Setting ();
		Assert.True (Obj ("Setting panel").activeSelf && Saw ("Setting panel plays PanelAnim"));
		gui.Back ();
		Assert.False (Obj ("Setting panel").activeSelf);
		gui.TiltSelected ();
		Assert.True (GuiManager.tilt && !GuiManager.steering);
		gui.SteeringSelected ();
		Assert.True (GuiManager.steering && !GuiManager.tilt);
		gui.ButtonsSelected ();
		Assert.False (GuiManager.steering || GuiManager.tilt);
		gui.ColorCar (1);
		Assert.Equal (gui.colorButtons [1].GetComponent<Image> ().color, gui.carBody.GetComponent<MeshRenderer> ().material.color);
	}

	[Fact]
	public void LevelPageShowsLocksAndLoadsALevel () {
		// Level 2 is unlocked and time is frozen before the page loads, so the test can see the
		// page set time running again.
		PlayerPrefs.SetInt ("lock2", 1);
		Main.mute = true;
		Time.timeScale = 0;
		Load ("LevelSelection1");
		var page = Find<LevelSelection1> ();
		Assert.False (page.lock2.activeSelf);
		Assert.True (page.lock3.activeSelf && page.lock4.activeSelf && page.lock5.activeSelf);
		Assert.Equal (1, Time.timeScale);
		// The static mute flag carries into the page as paused audio.
		Assert.True (AudioListener.pause);
		page.Levels ("Level2");
		Assert.True (Saw ("AdMob interstitial shows") && page.loading.activeSelf);
		// The chosen level loads about five seconds after the pick: not yet at 4.9 s, but by 5.1
		// s.
		Wait (4.9f);
		Assert.Equal ("LevelSelection1", Application.loadedLevelName);
		Wait (0.2f);
		Assert.Equal ("Level2", Application.loadedLevelName);
		Assert.True (AudioListener.pause);
		Load ("LevelSelection1");
		Find<LevelSelection1> ().Back ();
		Frame ();
		Assert.Equal ("ModeSelection", Application.loadedLevelName);
	}

	[Fact]
	public void ControlsSwitchBetweenForwardAndReverse () {
		Load ("Level1");
		var c = Find<ControlesScript> ();
		// Forward is the starting state; Forwarding swaps to the reverse image and pedal, and
		// Reversing swaps back.
		Assert.True (c.forwardImg.activeSelf && c.accelator.activeSelf && !c.reverseImg.activeSelf && !c.reversepadal.activeSelf);
		c.Forwarding ();
		Assert.True (!c.forwardImg.activeSelf && !c.accelator.activeSelf && c.reverseImg.activeSelf && c.reversepadal.activeSelf);
		c.Reversing ();
		Assert.True (c.forwardImg.activeSelf && c.accelator.activeSelf && !c.reverseImg.activeSelf && !c.reversepadal.activeSelf);
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void AdButtonsShowEachNetwork () {
		Load ("Main");
		// Loading Main has readied every network and shown the default banner.
		Assert.True (Admob.Instance ().isInterstitialReady () && Advertisement.IsReady () && HZInterstitialAd.IsAvailable ()
			&& StartAppWrapper.loaded && AppLovin.loaded && Banner ("defaultBanner"));
		var ads = Find<AdsScript> ();
		ads.AdmobInter ();
		ads.Unity ();
		ads.Heyzap ();
		ads.StartApp ();
		ads.Applovin ();
		foreach (var network in new[] { "AdMob", "Unity Ads", "Heyzap", "StartApp", "AppLovin" })
			Assert.True (Saw (network + " interstitial shows"), network);
		// Showing clears a network's loaded flag in the stub, so these three being ready again
		// means they were loaded anew after showing.
		Assert.True (Admob.Instance ().isInterstitialReady () && StartAppWrapper.loaded && AppLovin.loaded);
	}

	[Fact]
	public void BackKeyShowsStartAppsAdThenQuits () {
		Load ("Main");
		// Escape is released for one frame. The first press spends StartApp's loaded ad; the
		// second, with no ad left, quits.
		Input.released = KeyCode.Escape;
		Frame ();
		Assert.True (Saw ("StartApp interstitial shows"));
		Assert.False (Application.hasQuit);
		Input.released = KeyCode.Escape;
		Frame ();
		Assert.True (Application.hasQuit);
	}

	[Fact]
	public void ParkBarFillsOnlyNearThePointAndDrainsAway () {
		Load ("Level1");
		var game = Find<GameManager> ();
		// At 0.6 from the park point the bar stays empty; at 0.4 from it, half a second (30
		// frames) fills it to about 0.3 and shows the park icon.
		Drive (10.6f);
		Wait (0.5f);
		Assert.Equal (0, game.ParkingBar.fillAmount);
		Assert.False (game.parkingImg.enabled);
		Drive (10.4f);
		Wait (0.5f);
		Assert.InRange (game.ParkingBar.fillAmount, 0.29f, 0.31f);
		Assert.True (game.parkingImg.enabled);
		// Driving away drains the bar: three frames bring it to about 0.09, and three more bring
		// it to zero.
		Drive (0);
		Wait (0.05f);
		Assert.InRange (game.ParkingBar.fillAmount, 0.08f, 0.1f);
		Wait (0.05f);
		Assert.Equal (0, game.ParkingBar.fillAmount);
		Assert.False (game.parkingImg.enabled);
	}

	[Fact]
	public void CompletionPaysOnceAndUnlocksByLevel () {
		Load ("Level2");
		Drive (10);
		Wait (6);
		Assert.Equal (100, PlayerPrefs.GetInt ("score"));
		// Finishing level 2 unlocks levels 3 and 4 and reports the first achievement.
		Assert.True (PlayerPrefs.GetInt ("lock3") == 1 && PlayerPrefs.GetInt ("lock4") == 1);
		Assert.True (Saw ("achievement YOUR_ACHIEVEMENT_ID_1 reported"));
		// Only the output from here on is searched, so level 20's run is shown to write no lock
		// pref while still adding 100 to the score.
		int mark = log.ToString ().Length;
		Load ("Level20");
		Drive (10);
		Wait (6);
		Assert.Equal (200, PlayerPrefs.GetInt ("score"));
		Assert.DoesNotContain ("pref lock", log.ToString ().Substring (mark));
	}

	// Which network's interstitial shows when a level ends so, with Unity Ads and Heyzap loaded or not.
	string AdAfter (Action<GuiManager> end, bool unity, bool heyzap) {
		Load ("Level1");
		// Set after the load, so they override whatever the level's own start left.
		Advertisement.loaded = unity;
		HZInterstitialAd.loaded = heyzap;
		int mark = log.ToString ().Length;
		end (Find<GuiManager> ());
		Wait (5);
		var shown = log.ToString ().Substring (mark);
		return new[] { "Unity Ads", "Heyzap", "StartApp" }.Single (n => shown.Contains (n + " interstitial shows"));
	}

	[Fact]
	public void AdChainsFallBackInTheirOrder () {
		// The three endings are parking, crashing and pausing.
		Action<GuiManager> complete = gui => Drive (10), fail = gui => Hit (), pause = gui => gui.Pause ();
		// When the first network a chain tries is not loaded, the chain falls to the next one;
		// with both unloaded, all three chains end at StartApp.
		Assert.Equal ("Heyzap", AdAfter (complete, false, true));
		Assert.Equal ("StartApp", AdAfter (complete, false, false));
		Assert.Equal ("Unity Ads", AdAfter (fail, true, false));
		Assert.Equal ("StartApp", AdAfter (fail, false, false));
		Assert.Equal ("Heyzap", AdAfter (pause, false, true));
		Assert.Equal ("StartApp", AdAfter (pause, false, false));
	}

	[Fact]
	public void OneAdAPauseInAScene_NoneWhenAdsAreOff () {
		Load ("Level1");
		var gui = Find<GuiManager> ();
		gui.Pause ();
		Wait (2.1f);
		gui.Resume ();
		gui.Pause ();
		Wait (2.1f);
		Assert.Equal (1, AdsShown ());
		// An ads pref of 1 turns ads off: the second load's pause, completion and crash add no ad
		// to the one from the first scene, while both panels still play.
		PlayerPrefs.SetInt ("ads", 1);
		Load ("Level1");
		gui = Find<GuiManager> ();
		gui.Pause ();
		Wait (2.1f);
		gui.Resume ();
		Drive (10);
		Hit ();
		Wait (5);
		Assert.Equal (1, AdsShown ());
		Assert.True (Saw ("Complete panel plays PanelAnim") && Saw ("Fail panel plays PanelAnim"));
	}

	[Fact]
	public void LaterPagesFollowTheirOwnLocksAndShowOneAdAVisit () {
		// lock6 and lock15 belong to the first button of page 2 and the last button of page 3.
		PlayerPrefs.SetInt ("lock6", 1);
		PlayerPrefs.SetInt ("lock15", 1);
		Load ("LevelSelection2");
		var page2 = Find<LevelSelection2> ();
		Assert.True (!page2.lock1.activeSelf && page2.lock2.activeSelf && page2.lock5.activeSelf);
		// A lock pref set while the page is open takes effect on the next frame.
		PlayerPrefs.SetInt ("lock7", 1);
		Frame ();
		Assert.False (page2.lock2.activeSelf);
		Load ("LevelSelection3");
		var page3 = Find<LevelSelection3> ();
		Assert.True (page3.lock1.activeSelf && page3.lock4.activeSelf && !page3.lock5.activeSelf);
		page3.Levels ("Level11");
		// AdMob is loaded again between the two picks, so only the page itself can be holding back
		// a second ad in one visit.
		Admob.Instance ().loadInterstitial ();
		page3.Levels ("Level12");
		Assert.Equal (1, AdsShown ());
	}
}
