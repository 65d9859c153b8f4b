/*
 * Sets up the lock icons for ten level buttons from the stored number of unlocked levels. A level
 * button stores its chosen level as CurrentLevel, then loads bus selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {

	
    private GameObject[] locks;
    private int selectedLevel;

	// Use this for initialization
	void Start () {

        Time.timeScale = 1;
        // Assumes the Locks object has at least ten children, taken in order as the locks for
        // levels 1 to 10.
        locks = new GameObject[10];
        int totalLevel = PlayerPrefs.GetInt("totalLevels",1);
        selectedLevel = totalLevel - 1;
        // By default the newest unlocked level becomes current; totalLevels 3 sets CurrentLevel to
        // 3.
        PlayerPrefs.SetInt("CurrentLevel",selectedLevel + 1);

        GameObject LocksParent = GameObject.Find("Locks");
        for(int i =0; i< locks.Length;i++)
        {
            locks[i] = LocksParent.transform.GetChild(i).gameObject;
        }

        for(int i =0 ; i < locks.Length ; i++)
        {
            locks[i].SetActive(true);
        }
        // Every lock is shown, then the first totalLevel are hidden; with totalLevels 3, locks 0
        // to 2 are hidden and 3 to 9 stay shown.
        for(int i =0 ;i <totalLevel && i < locks.Length;i++)
        {
            locks[i].SetActive(false);
        }
	}

    public void LevelButtonClicked( int level)
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // Buttons pass a zero-based index, so index 0 stores level 1.
        PlayerPrefs.SetInt("CurrentLevel", level + 1);
        GameObject.Find("Loading").GetComponent<Image>().enabled = true;
		Application.LoadLevel("BusSelection");
	}

    public void SelectButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
	}

    public void BackButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
		Application.LoadLevel("MainMenu");
	}
}
