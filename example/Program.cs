// The console host: loads a scene (Main when none is named), then runs the player's actions from
// standard input, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

Engine.build = Scenes.Build;
Application.LoadLevel (args.Length > 0 ? args [0] : "Main");
Frame ();
string line;
while (!Application.hasQuit && (line = Console.ReadLine ()) != null) {
	var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	string message = words.Length == 0 ? null : Act (words);
	if (message != null) Console.WriteLine (message);
}

// Runs one action and then a frame; answers a message when the action can't be run here.
static string Act (string[] words) {
	string a = words.Length > 1 ? words [1] : null, b = words.Length > 2 ? words [2] : null;
	float x, z;
	switch (words [0]) {
	case "wait":
		if (!float.TryParse (a, NumberStyles.Float, CultureInfo.InvariantCulture, out x)) return "wait takes seconds";
		for (int n = (int)Math.Round (x * 60); n > 0 && !Application.hasQuit; n--) Frame ();
		return null;
	case "tap":
		// A button's click: a public method of a script in the scene, with the button's argument.
		var name = (a ?? "").Split ('.');
		var script = Engine.objects.SelectMany (o => o.components).FirstOrDefault (c => c.GetType ().Name == name [0]);
		var method = name.Length == 2 ? script?.GetType ().GetMethod (name [1]) : null;
		var parameters = method?.GetParameters ();
		bool numbered = parameters?.Length == 1 && parameters [0].ParameterType == typeof (int);
		int number = 0;
		string missing = "no button " + string.Join (" ", words.Skip (1)) + " here";
		if (parameters == null || parameters.Length != (b == null ? 0 : 1)
			|| numbered && !int.TryParse (b, out number) || b != null && !numbered && GameObject.Find (b) == null)
			return missing;
		// A locked level's button lies under its lock overlay, which takes the tap.
		if (b != null && GameObject.Find (b)?.transform.FindChild (b + " lock")?.gameObject.activeSelf == true) return b + " is locked";
		try {
			method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, b == null ? null : new object[] { numbered ? number : b }, null);
		} catch (IndexOutOfRangeException) {
			return missing;
		}
		break;
	case "drive":
		// The car controller is not part of this code: this puts the car where driving would.
		var car = GameObject.FindGameObjectWithTag ("Player");
		if (car == null || !float.TryParse (a, NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			|| !float.TryParse (b, NumberStyles.Float, CultureInfo.InvariantCulture, out z))
			return "drive takes X Z, in a level";
		car.transform.position = new Vector3 (x, 0, z);
		break;
	case "hit":
		var obstacle = Engine.Find<LevelFail> ();
		if (obstacle == null) return "nothing to hit here";
		Engine.Collide (obstacle.gameObject);
		break;
	case "key":
		if (!Enum.TryParse (a, out KeyCode key)) return "no key " + a;
		Input.released = key;
		break;
	case "load":
		if (a == null) return "load takes a scene name";
		Application.LoadLevel (a);
		break;
	default:
		return "cannot read: " + string.Join (" ", words);
	}
	Frame ();
	return null;
}

// A scene that has loaded runs its first frame before the player can act in it.
static void Frame () {
	if (Engine.Frame () && !Application.hasQuit) Engine.Frame ();
}
