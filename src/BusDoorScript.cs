using UnityEngine;

/// <summary>
/// The bus door's trigger. A passenger reaching it boards, and FinalPositionScript ends the level.
/// </summary>
public class BusDoorScript : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag.Equals ("Passenger")) {
			FinalPositionScript.PassengerCount++;
		}
	}
}
