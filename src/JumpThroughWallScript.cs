/*
 * Counts Player-tagged entries into this trigger and shows them as "count /totalwallcount". The
 * end is fixed at the second entry, whatever totalwallcount is: the game buttons hide and
 * completion follows after 3 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumpThroughWallScript : MonoBehaviour {

	int totalwalls;
	public int totalwallcount;

	// Use this for initialization
	void Start () {
		totalwalls = 0;
	}


	void OnTriggerEnter(Collider other) { 

		if (other.gameObject.tag.Equals("Player")) 
		{
			// The second Player entry ends the level.
			if (totalwalls == 1) {
				totalwalls++;
				totalwallstext.text = totalwalls+" /"+totalwallcount;
				Invoke ("ShowGameComplete", 3); 
				FindObjectOfType<GameplayScript> ().HideGameButtons ();
			} else {
				
				totalwalls++;
				totalwallstext.text = totalwalls+" /"+totalwallcount;
			}
		}
	}
	public Text totalwallstext;
	public void ShowGameComplete () {
		
		FindObjectOfType<GameplayScript> ().ShowGameComplete ();
	}
}
