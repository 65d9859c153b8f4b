/*
 * Shows checkpoints one at a time. Awake hides all of checkpointParent's children except the
 * first. Each "CP"-tagged trigger is destroyed, plays a sound and reveals the next checkpoint.
 * Each collision with a "Stunt" object takes a quarter off the health bar, and game over fires
 * once when the bar reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCounter : MonoBehaviour
{
	public Image  healthBar;
	public AudioSource cpSound;
	public GameObject[] CheckPoints;
	public GameObject checkpointParent;
	public static int totalCoinsCollected = 0;
	public static int coinsInLevel;
	bool isGameFailed;
 
	void Awake(){
		// The static count outlives scene loads, so it is reset here before being used as index 0.
		// checkpointParent needs at least one child.
		totalCoinsCollected = 0;
		CheckPoints = new GameObject[checkpointParent.transform.childCount];
		for (int i = 0; i < CheckPoints.Length; i++) {
			CheckPoints [i] = checkpointParent.transform.GetChild (i).gameObject;
			CheckPoints [i].SetActive (false);
		}
		CheckPoints [totalCoinsCollected].SetActive (true);
	}

	// Use this for initialization
	void Start ()
	{
		isGameFailed = false;
		healthBar.fillAmount = 1;
		coinsInLevel = CheckPoints.Length;
	}
	
	// Update is called once per frame
	void Update ()
	{
		 
	}

	void OnTriggerEnter (Collider trigger)
	{
		if (trigger.transform.tag == "CP") {
			Destroy (trigger.gameObject);
			cpSound.Play ();
			totalCoinsCollected++;
 
			// After the last checkpoint the count equals coinsInLevel, and nothing more is shown.
			if (totalCoinsCollected < coinsInLevel) {
				CheckPoints [totalCoinsCollected].SetActive (true);
			}
		}
	}

	void OnCollisionEnter(Collision col){
		if (col.transform.tag=="Stunt") {
 
			healthBar.fillAmount -=0.25f;
			// Four hits take the bar from 1 to 0. isGameFailed keeps later hits from calling
			// ShowGameOver again.
			if (healthBar.fillAmount <= 0 && !isGameFailed) {
				isGameFailed = true;
				FindObjectOfType<GameplayScript> ().ShowGameOver ();
			}
		}
	}
}
