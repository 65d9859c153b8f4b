/*
 * Counts trigger entries by objects tagged "basket". Each one is shown with the basketcheck
 * material and untagged so it counts once, and the text reads "count /totalringcount". On the
 * third basket the game buttons hide and GameplayScript shows completion after 3 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class RingsScript : MonoBehaviour {
	int totalRings;
	public Text ringCount;
	// Use this for initialization
	public Material basketcheck;
	void Start () {
		totalRings = 0;
		  
	}

	
	public int totalringcount;
	void OnTriggerEnter (Collider other) { 
		
		if (other.gameObject.tag.Equals("basket")) {
			other.gameObject.GetComponent<MeshRenderer> ().enabled = true;
			other.gameObject.GetComponent<MeshRenderer>().material = basketcheck;
			other.gameObject.tag = "Untagged";
			// The third ring completes the level.
			if (totalRings == 2) {
				totalRings++;
				ringCount.text = totalRings + " /" + totalringcount;
				Invoke("ShowGameComplete", 3);FindObjectOfType<GameplayScript> ().HideGameButtons ();
			} else {
				totalRings++;
				ringCount.text = totalRings + " /" + totalringcount;
			}
		}
	}

	public void ShowGameComplete () 
	{ 
		FindObjectOfType<GameplayScript> ().ShowGameComplete ();
	}
}
