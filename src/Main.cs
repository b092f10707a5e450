using UnityEngine;

/// <summary>
/// The main menu. Its mute state is static, so the level pages and levels follow it.
/// </summary>
public class Main : MonoBehaviour {
	public static bool mute;
}
