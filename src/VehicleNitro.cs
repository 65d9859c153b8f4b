using UnityEngine;

/// <summary>
/// Sits on the vehicle. Pushes it forward while the nitro button is held and the bar is not empty.
/// </summary>
public class VehicleNitro : MonoBehaviour {

	public float force;
	bool nitro;

	void Update () {
		if (nitro && GameplayScript.fillVal > 0) {
			GetComponent<Rigidbody> ().AddForce (transform.forward * force);
		}
	}

	public void NitroButtonClickedDown1 () {
		nitro = true;
	}

	public void NitroButtonClickedUp1 () {
		nitro = false;
	}
}
