/*
 * A trigger tagged "challan" opens its dialog if the dialog is not already showing; it first
 * zeroes the stored joystick values and hides ExitCarScript's joystick. DialougeBoxFalse closes
 * the dialog, hides the parking path and shows the passenger with its Animator running.
 */
using UnityEngine;

public class ChallanPositionScript : MonoBehaviour {
	public GameObject challanobjectivetext;
	public GameObject challandialouge;
	public GameObject passengercharacter;
	public GameObject parkingpath;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter (Collider other)
	{
		if (other.tag.Equals ("challan")
			&& !challandialouge.activeInHierarchy) {
			PlayerPrefs.SetFloat ("JoyStickValX", 0f);
			PlayerPrefs.SetFloat ("JoyStickValY", 0f);
			FindObjectOfType<ExitCarScript> ().MyJoystick.SetActive (false);
			print ("joystick false");
			challandialouge.SetActive (true);
		}
	}
	public void DialougeBoxFalse () {
		challandialouge.SetActive (false);
		parkingpath.SetActive (false);
		passengercharacter.SetActive (true);
		passengercharacter.GetComponent<Animator> ().enabled = true;
	}
}
