/*
 * Runs a valet handoff. A trigger whose first collider found is tagged "parkingboy" opens a
 * dialog. Its OK handler moves to a cutscene camera, hides the player, path and arrow, and
 * disables both this box collider and HotelParkingScript's, so neither fires again. A coroutine
 * swaps the key props after 1.2 s. Then parkingboyscripthandler restores the main camera, shows
 * the real parking boy, points the vehicle camera at his pivot and makes ExitCarScript control
 * him.
 */
using UnityEngine;
using System.Collections;
using EVP;

public class ParkingboyScript : MonoBehaviour {
	public GameObject fakeparkingboy;
	public GameObject parkingboyoriginal;
	public GameObject myplayer;
	public GameObject parkingboydialouge;
	public GameObject parkingboycamerapivot;
	public GameObject parkingboypath;
	public GameObject finalparkingpath;
	public GameObject parkingboyoriginalcom;
	public GameObject arrow;
	public GameObject parkingcharacters;
	public GameObject parkingcamera;
	public GameObject maincamerahandle;
	public GameObject businessmankey;
	public GameObject valletboykey;
	// Use this for initialization
	void Start () {
		
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.GetComponentInChildren<Collider> ().tag.Equals
			    ("parkingboy")) {
			parkingboydialouge.SetActive(true);
			print ("parking boy is here");
		}
	}
	public void parkingboyokbuttonclicked () {
		parkingcharacters.SetActive(true);
		StartCoroutine(keychange());
		parkingcamera.SetActive(true);
		parkingboydialouge.SetActive (false);
		fakeparkingboy.SetActive(false);
		myplayer.SetActive (false);
		parkingboypath.SetActive(false);
		arrow.SetActive(false);
		this.gameObject.GetComponent<BoxCollider>().enabled = false;
		FindObjectOfType<HotelParkingScript> ().gameObject.GetComponent<BoxCollider> ().enabled=false;
		maincamerahandle.SetActive (false);
		// The 3 s delay is longer than the 1.2 s key swap, so both keys are shown before the
		// cutscene ends.
		Invoke ("parkingboyscripthandler", 3);
	}
	IEnumerator keychange ()
	{ 
		businessmankey.SetActive(true);
		yield return new WaitForSeconds (1.2f);
		businessmankey.SetActive(false);
		valletboykey.SetActive(true);
		
	} 
	public void parkingboyscripthandler () {
		parkingcamera.SetActive(false);
		maincamerahandle.SetActive (true);
		parkingcharacters.SetActive(false);
		parkingboyoriginal.SetActive(true);
		FindObjectOfType<VehicleCameraController> ().target = parkingboycamerapivot.transform;
		finalparkingpath.SetActive(true);
		FindObjectOfType<ExitCarScript>().player= parkingboyoriginal;
		FindObjectOfType<ExitCarScript>().playerCom= parkingboyoriginalcom;
	}
}
