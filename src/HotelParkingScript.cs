using UnityEngine;

/// <summary>
/// The hotel's parking trigger. The arriving car opens the parking boy's dialog.
/// </summary>
public class HotelParkingScript : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.GetComponentInChildren<Collider> ().tag.Equals ("sitcar")) {
			FindObjectOfType<ParkingboyScript> ().parkingboydialouge.SetActive (true);
		}
	}
}
