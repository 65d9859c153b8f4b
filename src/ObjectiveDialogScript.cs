/*
 * Shows and hides a level's objective dialog. Its OK button unfreezes time, which
 * GameplayScript.Start sets to 0, sets isGameStarted so the countdown begins, and shows the skip
 * button.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {

    public GameObject ObjectiveDialog;
	// Use this for initialization
	void Start () {
	
	}
	
	public void ShowObjectiveDialog()
    {
        ObjectiveDialog.SetActive(true);
    }

    public void HideObjectiveDialog()
    {
        ObjectiveDialog.SetActive(false);
    }

    public void OkButtonClicked()
    {
        Time.timeScale = 1;
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        FindObjectOfType<GameplayScript>().skipbutton.SetActive(true);
        GameplayScript.isGameStarted = true;
        HideObjectiveDialog();
    }
}
