/*
 * Holds the level-failed dialog buttons. Both reset Time.timeScale to 1, since the fail dialog
 * sets it to 0. Restart reloads the current scene, and Home shows a Unity ad when one is ready
 * before the main menu loads.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;


public class GameFailScript : MonoBehaviour {

	// Use this for initialization
	public Transform cars;
	void Start () {
	}

	public void RestartButtonClicked()
	{
		Time.timeScale = 1;
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Application.LoadLevel(Application.loadedLevel);
	}

	public void HomeButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Time.timeScale = 1;
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
		Application.LoadLevel("MainMenu");
	}
}
