/*
 * Holds the level-complete dialog buttons, which restore Time.timeScale to 1 because the dialog
 * freezes time when shown.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void NextButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Time.timeScale = 1;
		int totalLevel = PlayerPrefs.GetInt("CurrentLevel",1);
		// Advances the stored level, for example from 4 to 5, which loads Level5; past 10 the main
		// menu loads instead.
		totalLevel =totalLevel + 1;
		PlayerPrefs.SetInt("CurrentLevel",totalLevel);
        if (totalLevel <= 10)
        {
            Application.LoadLevel("Level" + (totalLevel));
        }
        else
        {
            Application.LoadLevel("MainMenu");
        }
	}

	public void HomeButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}
}
