/*
 * Runs the main menu: scene navigation, the settings, rate and exit dialogs, and control-type
 * selection. Each dialog hides the main menu buttons while it is open, and the button that closes
 * it shows them again. A launch counter in PlayerPrefs decides when the rate dialog appears. The
 * stored Controls value is what the gameplay scene reads to choose its on-screen buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScriptNew : MonoBehaviour {

	// Use this for initialization
    public GameObject MainMenuButtons;
    public GameObject RateUsDialog;
    public GameObject ExitDialog;
    public GameObject SettingDialouge;

	void Start ()
	{
        Time.timeScale = 1;
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        RateUsDialog.SetActive(false);
        ExitDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
        int showRateDialog = PlayerPrefs.GetInt("ShowRateDialog", 1);
        int alreadyRated = PlayerPrefs.GetInt("AlreadyRated",0);
        // The counter defaults to 1 and rises on every menu load, so unless already rated the
        // dialog appears on the third, sixth, ninth load and so on.
        if(alreadyRated == 0 && showRateDialog % 3 == 0)
        {
            ShowRateDialog();
        }
        showRateDialog++;
        PlayerPrefs.SetInt("ShowRateDialog",showRateDialog);
	}

    public void PlayButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Application.LoadLevel("LevelSelection");
	}

	// Update is called once per frame
	void Update()
	{
        // Escape is also what the Android back button sends, so back opens the exit dialog.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowExitDialog();
        }

	}

    public void ShowRateDialog()
    {
        RateUsDialog.SetActive(true);
        MainMenuButtons.SetActive(false);
    }

    public void SettingbuttonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        SettingDialouge.SetActive(true);
        MainMenuButtons.SetActive(false);
    }

    public void ControlsButtonClicked(int controlType)
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // Stores 1, 2 or 3, which GameplayScript.ShowGameButtons maps to on-screen buttons or
        // tilt.
        PlayerPrefs.SetInt("Controls", controlType);
    }

    public void SettingOkButtonClicked()
    {
        SettingDialouge.SetActive(false);
        MainMenuButtons.SetActive(true);
    }

    public void LikeButtonClicked()
    {
        // Setting AlreadyRated stops the rate dialog from showing on later loads.
        PlayerPrefs.SetInt("AlreadyRated",1);
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.atv.quad.bike.racing.stunts");
        
    }
    public void LaterButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
    }


    public void ShowExitDialog()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // Shows a Unity ad when one is ready, otherwise falls back to the interstitial from
        // GoogleMobileAdsDemoScript.
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
        else
        {
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
        MainMenuButtons.SetActive(false);
        ExitDialog.SetActive(true);
    }
    
    public void YesButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.Quit();
    }

    public void NoButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        MainMenuButtons.SetActive(true);
        ExitDialog.SetActive(false);
    }

    public void QuitButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        ShowExitDialog();
    }

    public void MoreAppsButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
    }
}
