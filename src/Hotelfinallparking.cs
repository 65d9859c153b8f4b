/*
 * Fills a parking bar while the player's car stays in this trigger. When the bar is full, it
 * freezes the selected bus, hides the game buttons and schedules the completion screen. A car
 * starts the fill when the first collider found on it or its children is tagged "sitcar", and
 * leaving resets the fill. SelectedBus (1 to 4) chooses which car and com pair is frozen; any
 * other value freezes none but still finishes the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hotelfinallparking : MonoBehaviour
{
	public Image  parkingimage;
	bool isfinalparking;
	bool iscomplete;
	public GameObject car1;
	public GameObject  car2;
	public GameObject car3;
	public GameObject car4;
	public GameObject car1com;
	public GameObject car2com;
	public GameObject car3com;
	public GameObject car4com;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{    
		
		// Image.fillAmount is clamped to the 0 to 1 range, so adding deltaTime reaches exactly 1
		// after about one second inside the trigger, which lets the == 1 test below succeed.
		if (parkingimage.fillAmount < 1)
		if (isfinalparking) {
			parkingimage.fillAmount += Time.deltaTime;
			
		}
		// This block runs again every frame while the bar is full and the car is inside, so the
		// yaw keeps turning 0.5 degrees per frame. Completion is scheduled only the first time.
		if (parkingimage.fillAmount==1 && isfinalparking) {
			int bus = PlayerPrefs.GetInt ("SelectedBus", 1);
		if (bus == 1) {
				// Making the car kinematic stops physics from moving it once it has parked.
				car1.GetComponent<Rigidbody> ().isKinematic = true;
				car1com.transform.eulerAngles = new Vector3 (car1com.transform.eulerAngles.x, car1com.transform.eulerAngles.y + 0.5f, car1com.transform.eulerAngles.z);

			} else if (bus == 2) {

				car2.GetComponent<Rigidbody> ().isKinematic = true;
				car2com.transform.eulerAngles = new Vector3 (car2com.transform.eulerAngles.x, car2com.transform.eulerAngles.y + 0.5f, car2com.transform.eulerAngles.z);
			} else if (bus == 3) {
				car3.GetComponent<Rigidbody> ().isKinematic = true;
				car3com.transform.eulerAngles = new Vector3 (car3com.transform.eulerAngles.x, car3com.transform.eulerAngles.y + 0.5f, car3com.transform.eulerAngles.z);
			}
			else if (bus == 4) {
				car4.GetComponent<Rigidbody> ().isKinematic = true;
				car4com.transform.eulerAngles = new Vector3 (car4com.transform.eulerAngles.x, car4com.transform.eulerAngles.y + 0.5f, car4com.transform.eulerAngles.z);
			}

			FindObjectOfType<GameplayScript> ().HideGameButtons ();
			FindObjectOfType<EVP.VehicleCameraController> ().smoothFollowSettings.followVelocity=false;
			parkingimage.enabled = false;
		this.gameObject.transform.FindChild ("parking path").gameObject.SetActive (false);
		
			if (!iscomplete) {
				iscomplete = true;
				Invoke ("ShowgameComplete", 6f);
			}
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.GetComponentInChildren<Collider> ().tag.Equals
			    ("sitcar")) {
			parkingimage.enabled = true;
			isfinalparking = true;
		 
		}
	}
 
	void OnTriggerExit (Collider other)
	{
		// Any collider leaving resets progress, whatever its tag.
		isfinalparking = false;
		parkingimage.fillAmount = 0;
		parkingimage.enabled = false;
	}

		public void ShowgameComplete ()
		{
			FindObjectOfType<GameplayScript> ().ShowGameComplete ();
		}
}
