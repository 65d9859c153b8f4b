/*
 * Saves the chosen mode in PlayerPrefs "SelectedMode" (1 free, 2 time trial, 3 arcade) and loads
 * LevelSelection; the back button loads MainMenu instead. Each handler also plays the
 * "buttonclick" sound, which it finds by name.
 */
using UnityEngine;
using UnityEngine.UI;
public class ModeSelectionScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void FreeModeClicked ()
	{
		PlayerPrefs.SetInt ("SelectedMode", 1);
		Application.LoadLevel ("LevelSelection");
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play (); 
	} 

	public void TimeTrialModeClicked ()
	{
		PlayerPrefs.SetInt ("SelectedMode", 2);
		Application.LoadLevel ("LevelSelection"); GameObject.Find("buttonclick").GetComponent<AudioSource>().Play (); 
	}

	public void ArcadeModeClicked ()
	{
		PlayerPrefs.SetInt ("SelectedMode", 3);
		Application.LoadLevel ("LevelSelection"); GameObject.Find("buttonclick").GetComponent<AudioSource>().Play (); 
	}

	public void backbuttonclicked ()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play (); 
		Application.LoadLevel ("MainMenu");
	}
}
