/*
 * Counts Player-tagged entries into this trigger, and this component instance keeps its own count.
 * Each entry turns physics on for the first two children and updates "count /totalbarrierscount".
 * The tenth entry hides the game buttons and schedules completion 3 s later.
 */
using UnityEngine;
using UnityEngine.UI;
public class KinameticHandler : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
 
	int totalBarriers;
	public Text barriersCount;
	public int totalbarrierscount;
	void Awake ()
	{
		totalBarriers = 0;
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag.Equals ("Player")) {
			SetKinameticFalse ();
			// The tenth entry completes the level.
			if (totalBarriers == 9) {
				totalBarriers++;
				barriersCount.text = totalBarriers + " /" + totalbarrierscount;
				Invoke ("ShowGameComplete", 3); FindObjectOfType<GameplayScript> ().HideGameButtons ();
			} else {
				totalBarriers++;
				barriersCount.text = totalBarriers + " /" + totalbarrierscount;
			}
		}
	}
	 

	public void ShowGameComplete ()
	{
		FindObjectOfType<GameplayScript> ().ShowGameComplete ();
	}

	/// <summary>
	/// Needs at least two children, each with a Rigidbody. Clearing isKinematic hands them over to
	/// physics.
	/// </summary>
	void SetKinameticFalse ()
	{
		this.transform.GetChild (0).GetComponent<Rigidbody> ().isKinematic = false;
		this.transform.GetChild (1).GetComponent<Rigidbody> ().isKinematic = false;
	}
}
