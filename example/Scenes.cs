// The scenes, with just the objects that the scripts' public fields and look-ups need.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of one scene when the engine stub loads it by name, after the previous
/// scene's objects and timers have been cleared. Every GameObject made here adds itself to the
/// engine's object list, so nothing is registered by hand. Levels 1 to 20 share one layout and the
/// three level pages share one shape; any other name builds nothing and prints a line, so that
/// scene stays empty. The scripts' public fields are wired here, and several point at one shared
/// object: for example, one Restart button is held by GameManager, GuiManager and LevelFail. The
/// engine prints nothing while this runs, so hiding objects here writes no output.
/// </summary>
public static class Scenes {
	public static void Build (string name) {
		if (name == "Main") {
			var main = new GameObject ("Main");
			main.AddComponent<AdsScript> ();
			main.AddComponent<StartAppBackPlugin> ();
		} else if (Regex.IsMatch (name, "^Level([1-9]|1[0-9]|20)$")) {
			Level ();
		} else if (Regex.IsMatch (name, "^LevelSelection[123]$")) {
			// The page number is the name's last character read as a digit: LevelSelection2 gives
			// '2' - '0', that is 2.
			Page (name [^1] - '0');
		} else {
			System.Console.WriteLine ("nothing runs in " + name);
		}
	}

	// Every level has one layout: the car at the origin, the park point ahead of it.
	static void Level () {
		// The Player tag is how the host's drive command and the tests find the car.
		var car = new GameObject ("Car") { tag = "Player" };
		// The sounds are children of the car, each named so that its AudioSource's Stop prints the
		// line the crash test looks for.
		foreach (var sound in new[] { "Engine Sound On AudioSource", "Brake Sound AudioSource", "Skid Sound AudioSource" })
			Child (sound, car).AddComponent<AudioSource> ();
		// GuiManager gets this body to colour; its MeshRenderer makes the material on first use.
		var body = Child ("Car body", car);
		body.AddComponent<MeshRenderer> ();
		var cam = new GameObject ("Camera");
		// Placed away from the park point, so the parking test can see the camera move and turn
		// toward it.
		cam.transform.position = new Vector3 (0, 3, -6);
		cam.AddComponent<RCCCarCamera> ();
		cam.AddComponent<RCCCamManager> ();

		var controls = new GameObject ("Controls").AddComponent<ControlesScript> ();
		controls.reverseImg = new GameObject ("Reverse image");
		controls.forwardImg = new GameObject ("Forward image");
		controls.accelator = new GameObject ("Accelerator");
		controls.reversepadal = new GameObject ("Reverse pedal");
		// One array, held by both GameManager and LevelFail; the steering wheel and the pause
		// button exist only in it.
		var ui = new[] { controls.reverseImg, controls.forwardImg, controls.accelator, controls.reversepadal, new GameObject ("Steering wheel"), new GameObject ("Pause button") };
		// Restart and Main menu are each one object shared by three scripts, and both are built
		// hidden.
		var restart = Animated ("Restart", false);
		var mainMenu = Animated ("Main menu", false);

		var game = new GameObject ("GameManager").AddComponent<GameManager> ();
		game.Cam = cam;
		game.carParkPoint = new GameObject ("Park point").transform;
		// Ten units ahead of the car at the origin, so drive 0 10 parks on it.
		game.carParkPoint.position = new Vector3 (0, 0, 10);
		game.ParkingBar = new GameObject ("Park bar").AddComponent<Image> ();
		game.parkingImg = new GameObject ("Park icon").AddComponent<Image> ();
		game.uiElements = ui;
		game.btnRestart = restart;
		game.btnMainMenu = mainMenu;
		game.btnNext = Animated ("Next", false);
		// The two result panels are built shown, unlike the buttons.
		game.CompletePanel = Animated ("Complete panel", true);

		var gui = new GameObject ("GuiManager").AddComponent<GuiManager> ();
		gui.btnRestart = restart;
		gui.btnMainMenu = mainMenu;
		gui.btnResume = Animated ("Resume", false);
		gui.PausePanel = Animated ("Pause panel", false);
		gui.SettingPanel = Animated ("Setting panel", false);
		gui.carBody = body;
		gui.colorButtons = new[] { ColorButton ("Red", new Color (1, 0, 0)), ColorButton ("Blue", new Color (0, 0, 1)), ColorButton ("Yellow", new Color (1, 1, 0)) };

		var obstacle = new GameObject ("Obstacle");
		obstacle.transform.position = new Vector3 (3, 0, 5);
		var fail = obstacle.AddComponent<LevelFail> ();
		fail.btnRestart = restart;
		fail.btnMainMenu = mainMenu;
		fail.FailPanel = Animated ("Fail panel", true);
		fail.Cam = cam;
		fail.uiElements = ui;
	}

	// A level page: a button a level, each lock overlay a child of its level's button.
	static void Page (int page) {
		var picker = new GameObject ("LevelSelection" + page);
		// The three page classes are set up the same way, so their fields are reached by name
		// through reflection.
		MonoBehaviour script = page == 1 ? picker.AddComponent<LevelSelection1> ()
			: page == 2 ? picker.AddComponent<LevelSelection2> () : picker.AddComponent<LevelSelection3> ();
		var loading = new GameObject ("Loading");
		loading.SetActive (false);
		// Each page class needs a public field named loading: without one, GetField gives null and
		// SetValue then throws.
		script.GetType ().GetField ("loading").SetValue (script, loading);
		for (int i = 1; i <= 5; i++) {
			// Buttons are numbered across pages, five to a page, so page 2 makes Level6 to
			// Level10.
			var button = new GameObject ("Level" + ((page - 1) * 5 + i));
			// The overlay is named after its button, Level7 lock for example, which is the name
			// the host's tap checks before clicking; a lockN field the class lacks is skipped by
			// ?. .
			script.GetType ().GetField ("lock" + i)?.SetValue (script, Child (button.name + " lock", button));
		}
	}

	static GameObject Child (string name, GameObject parent) {
		var child = new GameObject (name);
		// Only the parent's child list is set, and that list is what FindChild searches.
		child.transform.SetParent (parent.transform);
		return child;
	}

	/// <summary>
	/// Gives the object an Animation for the scripts to play. It is shown or hidden while the build
	/// is silent, so no line is printed for it.
	/// </summary>
	static GameObject Animated (string name, bool shown) {
		var o = new GameObject (name);
		o.AddComponent<Animation> ();
		o.SetActive (shown);
		return o;
	}

	static Button ColorButton (string name, Color color) {
		var o = new GameObject (name);
		// The Image carries the button's colour, which the settings test compares with the car
		// body's material after ColorCar.
		o.AddComponent<Image> ().color = color;
		return o.AddComponent<Button> ();
	}
}
