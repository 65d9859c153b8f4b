/*
 * Counts collisions with boxes. Each counted box is retagged Untagged so it cannot count twice.
 * The twentieth box shows "20 /20", hides the game buttons and schedules completion after 3 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level1Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
		totalbox = 0;

	}
	int totalbox;
	public Text boxCount;
	void OnCollisionEnter (Collision other) { 
		if (other.gameObject.tag.Equals("box"))
		{
			other.gameObject.tag = "Untagged";
			if (totalbox == 19) {
				totalbox++;
				boxCount.text = totalbox+ " /20";
				Invoke("ShowGameComplete", 3);FindObjectOfType<GameplayScript> ().HideGameButtons ();
			} else {
				totalbox++;
				boxCount.text = totalbox+ " /20";
			}
		}
	}

	public void ShowGameComplete () 
	{ 
		FindObjectOfType<GameplayScript> ().ShowGameComplete ();
	}
}
