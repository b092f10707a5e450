/*
 * Switches the driving controls between two states: forwardImg and accelator shown with reverseImg
 * and reversepadal hidden, or the opposite. Awake sets the first state, and Start stops the screen
 * from sleeping.
 */
using UnityEngine;

public class ControlesScript : MonoBehaviour {

	public GameObject reverseImg;
	public GameObject forwardImg;
	public GameObject accelator;
	public GameObject reversepadal;

	// Use this for initialization
	void Awake () {
		reverseImg.SetActive (false);
		forwardImg.SetActive (true);
		accelator.SetActive (true);
		reversepadal.SetActive (false);
	}

	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Reversing(){
		forwardImg.SetActive (true);
		reverseImg.SetActive (false);
		accelator.SetActive (true);
		reversepadal.SetActive (false);
	}
	/// <summary>
	/// Puts the controls in the reverse state; Reversing restores the state that Awake sets.
	/// </summary>
	public void Forwarding(){

		reverseImg.SetActive (true);
		forwardImg.SetActive (false);
		accelator.SetActive (false);
		reversepadal.SetActive (true);
	}
}
