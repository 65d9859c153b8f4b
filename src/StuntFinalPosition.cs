using UnityEngine;

/// <summary>
/// The trigger at the end of a stunt track. GameplayScript.ShowGameOver disables it, so a failed
/// level completes nothing.
/// </summary>
public class StuntFinalPosition : MonoBehaviour {

	public static bool isOver;

	void Start () {
		isOver = false;
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag.Equals ("Player") && enabled && !isOver) {
			isOver = true;
			FindObjectOfType<GameplayScript> ().HideGameButtons ();
			FindObjectOfType<GameplayScript> ().GameCompleteAdsCalling ();
		}
	}
}
