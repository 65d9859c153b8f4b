using UnityEngine;

/// <summary>
/// Sits on the pause dialog. GameplayScript.pausebuttonclicked opens it and sets isGamePaused.
/// </summary>
public class PauseMenuScript : MonoBehaviour {

	public static bool isGamePaused;

	public void ResumeButtonClicked () {
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play ();
		isGamePaused = false;
		Time.timeScale = 1;
		gameObject.SetActive (false);
	}
}
