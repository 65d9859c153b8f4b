/*
 * Drives a level's timer, nitro gauge, on-screen controls and end screens. Start freezes time and
 * clears isGameStarted; the objective dialog's OK button later unfreezes time and starts the
 * countdown. While the countdown runs, Update lowers it; at zero ShowGameOver runs. On completion,
 * ShowGameComplete pays out the reward and may unlock the next level. Both outcomes stop the
 * gameplay sound and end on a dialog with time frozen.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayScript : MonoBehaviour {

    public GameObject enviroment;
	public GameObject[] GameButtons;
    public static bool isGameStarted = false;

    public static bool isGameComplete;
    public static float fillVal;

    public Text TimeText;

    public float LevelTime;
    private float currentTime;

    public GameObject GameCompleteDialog;
    public GameObject GameFailDialog;

    public Text gameText;
    public Text RewardText;

    public GameObject pausedialouge;

    public GameObject nitrobutton;
    public GameObject resetbutton;
    public AudioSource nitrobuttonsound;

    public GameObject checkpointparent;

    public Text objectivetext;
    public GameObject finalbanner;
    public GameObject skipbutton;

    public Image fillImage;
    public GameObject nitroButton;
    public static bool nitroButtonClicked;
    bool refillNitro;
	// Use this for initialization
	void Awake()
	{
        // The environment is created in Awake, so it exists before any Start runs.
        Instantiate(enviroment);
        skipbutton = GameObject.Find("Skip");
        fillImage.fillAmount = 1;
        nitroButton.SetActive(false);
        nitroButtonClicked = false;
	}

    void Start()
    {
        gameText.text = string.Empty;
        skipbutton.SetActive(false);
        Time.timeScale = 0;
        isGameStarted = false;
        isGameComplete = false;
        PauseMenuScript.isGamePaused = false;
		HideGameButtons();
        currentTime = LevelTime;
        
    }

	public void HideGameButtons()
	{
		foreach(GameObject b in GameButtons)
		{
			b.SetActive(false);
		}
	}

	public void ShowGameButtons()
	{
		foreach(GameObject b in GameButtons)
		{
			b.SetActive(true);
		}
        // Every button is shown first, then the stored control type overrides the first three,
        // defaulting to 2: 2 shows buttons 0 and 1, 1 shows only button 2, and 3 hides all three
        // and switches the vehicle input to tilt.
        int controlType = PlayerPrefs.GetInt("Controls", 2);

        if (controlType == 2)
        {
            GameButtons[0].SetActive(true);
            GameButtons[1].SetActive(true);
            GameButtons[2].SetActive(false);
        }
        if (controlType == 1)
        {
            GameButtons[2].SetActive(true);
            GameButtons[0].SetActive(false);
            GameButtons[1].SetActive(false);
        }

        if (controlType == 3)
        {
            GameButtons[0].SetActive(false);
            GameButtons[1].SetActive(false);
            GameButtons[2].SetActive(false);
            FindObjectOfType<EVP.VehicleStandardInput>().SetTilt();
        }
    }

	// Update is called once per frame
	void Update ()
	{
        // Mirrors the gauge into the static fillVal so other scripts can read it without a
        // reference.
        fillVal = fillImage.fillAmount;
		// Holding nitro drains 0.005 per frame, and refilling adds 0.001 per frame; if refilling
		// is still on while held, the net change is -0.004 per frame.
		if(nitroButtonClicked)
            fillImage.fillAmount -= 0.005f;
		if(refillNitro)
            fillImage.fillAmount += 0.001f;
		if(!nitroButtonClicked)
		{
            // Refilling starts once the gauge drops to 0.9 or below with nitro released, and stops
            // when it reaches 1.
            if (fillImage.fillAmount <= 0.9f)
                refillNitro = true;
            else if (fillImage.fillAmount >= 1)
                refillNitro = false;
		}
        PlayerPrefs.SetFloat("Time",Time.fixedTime);
        if(isGameStarted && (currentTime > 0 )&& (PauseMenuScript.isGamePaused == false))
        {
            // Counts down only while started and unpaused; TimeText shows the remaining time.
            currentTime -= (Time.deltaTime); 
            TimeText.text = ToMinuteSeconds(currentTime);
        }
        else if((isGameStarted && isGameComplete == false) && currentTime <=0 && PauseMenuScript.isGamePaused == false)
        {
            ShowGameOver();
        }
	}

    public void ShowGameOver()
    {
        if (StuntFinalPosition.isOver == false)
        {
            gameText.text = "Level Failed";
            isGameComplete = true;
            HideGameButtons();
            GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
            GameObject.Find("LevelFailsound").GetComponent<AudioSource>().Play();
            FindObjectOfType<StuntFinalPosition>().enabled = false;
            // These Invoke delays use scaled time: the please-wait screen appears at 1.5 s, the
            // interstitial at 3 s, and the fail dialog at 4.5 s.
            Invoke("PleaseWait", 1.5f);
            Invoke("ShowAdd2", 3);
            Invoke("ShowDialogue2", 4.5f);
        }
    }

    void PleaseWait()
    {
        if (gameText.text != null)
        {
            gameText.text = string.Empty;
        }
        GameObject.Find("PleaseWait").GetComponent<Image>().enabled = true;
        GameObject.Find("PleaseWait").transform.GetChild(0).gameObject.SetActive(true);
    }

    void ShowAdd2()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
    }

    void ShowDialogue2()
    {
        GameObject.Find("PleaseWait").GetComponent<Image>().enabled = false;
        GameObject.Find("PleaseWait").transform.GetChild(0).gameObject.SetActive(false);
        GameFailDialog.SetActive(true);
        Time.timeScale = 0;
    }

    public void GameCompleteAdsCalling()
    {
        gameText.text = "Level Accomplished !!!!";
        Invoke("PleaseWait", 1.5f);
        Invoke("ShowAdd2", 3);
        Invoke("ShowGameComplete", 4.5f);
    }

    public void ShowGameComplete()
    {
        GameObject.Find("PleaseWait").GetComponent<Image>().enabled = false;
        GameObject.Find("PleaseWait").transform.GetChild(0).gameObject.SetActive(false);
        int totalLevel = PlayerPrefs.GetInt("totalLevels",1);
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);

        int cash = PlayerPrefs.GetInt("UserCash");
        // The reward grows with the level: on level 3 it adds 500 × 3 = 1500 to UserCash, which
        // starts from 0 when unset.
        cash = cash + 500 * currentLevel;
        RewardText.text = "" + 500 * currentLevel;
        PlayerPrefs.SetInt("UserCash", cash);

        // Only finishing the highest unlocked level unlocks a new one; replaying an earlier level
        // leaves totalLevels unchanged.
        if (currentLevel == totalLevel)
        {
            totalLevel = totalLevel + 1;
            PlayerPrefs.SetInt("totalLevels",totalLevel);
        }

        isGameComplete = true;
        HideGameButtons();
        GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
        GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();
        ShowDialogue();
    }

    void ShowDialogue()
    {
        GameCompleteDialog.SetActive(true);
        Time.timeScale = 0;

       }

    string ToMinuteSeconds(float time)
    {
        // The cast happens before division, so 125.7 becomes 125, giving 2 minutes and 5 seconds,
        // shown as "2 : 05".
        int minutes = (int)time/60;
        int seconds = (int)time%60;
        if(seconds < 10)
        {
            return (minutes+ " : "+ "0"+ seconds);
        }
        else
            return (minutes + " : " + seconds);
    }

    public void pausebuttonclicked()
    {
        // Pausing sets the shared pause flag, which stops the countdown in Update.
        Time.timeScale = 0;
        PauseMenuScript.isGamePaused = true;
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
        pausedialouge.SetActive(true);
    }

    public void NitroButtonClickedDown()
    {
        nitroButtonClicked = true;        
        FindObjectOfType<VehicleNitro>().NitroButtonClickedDown1();
        nitrobuttonsound.Play();
    }
    public void NitroButtonClickedUp()
    {
        nitroButtonClicked = false;       
        FindObjectOfType<VehicleNitro>().NitroButtonClickedUp1();
        nitrobuttonsound.Stop();
    }
}
