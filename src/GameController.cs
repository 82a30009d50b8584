/*
 * Runs the level's session state: pause and resume, loading levels, the game-over dialog, score
 * and level unlocking, and timed interstitial ads on Android. Other scripts such as CarGrab read
 * the static IsGamePaused, IsGameOver and isStarted flags. Start resets them because statics
 * outlive a level reload. The end of a game arrives through GameOverMessage, which freezes time
 * and fills the dialog through Createdialoge.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public GameObject PauseButton;
    public GameObject PauseDialoge;
    public GameObject GameControls;
    public GameObject TimeGameOver;
    public GameObject ScoreGameOver;
    public GameObject GameOverDialoge;
    public GameObject GameOverImage;
    public static bool IsGamePaused;
    public GameObject Nextbutton;
    public static bool IsGameOver;
    public Sprite GameOver;
    public Sprite crashed;

    private Button pausebutton;
    private Timer t;
    public static int[] TimerPerlevel;
    public AudioClip failed;
    public AudioClip win;
    private GameObject[] cars;
    private string selectedCar;
    private bool testmode;
    public bool isCarRobbery;
    public GameObject helpDailouge;
    public GameObject controls;

    public static bool isStarted;
    public GameObject scoreDiplay;
    public GameObject killsDisplay;

	int playingtime;
	/// <summary>
	/// Whole seconds since level load after which the next ad is shown; it starts at 60 plus the
	/// elapsed time at Start.
	/// </summary>
	int timeoffset = 60;

    // Use this for initialization
    void Start()
    {
        killsDisplay = GameObject.Find("killsText");
        scoreDiplay = GameObject.Find("ScoresText");
        isStarted = false;
		if(Application.platform == RuntimePlatform.Android)
		{
			AdsTest.ShowLeadboltAudioAD(); // Leadbolt Audio start 
		}
        crashed = Resources.Load<Sprite>("Dialogs/car-crashed");

        IsGameOver = false;
        IsGamePaused = false;
        pausebutton = PauseButton.GetComponent<Button>();
        // A new Timer object is created for each level and started with a 1500 duration;
        // GameOverMessage pauses it.
        GameObject g = new GameObject("Timer");
        t = g.AddComponent<Timer>();
        TimerPerlevel = new int[] { 1500, 150, 150, 150, 150, 150, 100, 100, 100, 100 };
        createTimer(1500);
		playingtime = (int)Time.timeSinceLevelLoad;
		timeoffset = timeoffset + playingtime;
    }

    // Update is called once per frame
    void Update()
    {
        scoreDiplay.GetComponent<Text>().text = PlayerPrefs.GetInt("Score").ToString();
        killsDisplay.GetComponent<Text>().text = PlayerPrefs.GetInt("kills").ToString();

		// Example: starting from 0 gives 60; at 61 s it becomes 121 and at 122 s it becomes 243,
		// so the gaps roughly double each time.
		if(timeoffset < (int)Time.timeSinceLevelLoad)
		{	
			timeoffset = timeoffset + (int )Time.timeSinceLevelLoad;
			if(Application.platform == RuntimePlatform.Android)
			{
				AdmobAd.Instance().ShowInterstitialAd();
				AdmobAd.Instance().LoadInterstitialAd(false);
			}

		}
    }

    public void PauseGame()
    {
        // Ignored after game over, so the pause dialog can't open over the game-over dialog.
        if (!IsGameOver)
        {
            IsGamePaused = true;
            pausebutton.interactable = false;
            PauseDialoge.SetActive(true);
            Time.timeScale = 0;
        }
    }
    public void ResumeGame()
    { 
        IsGamePaused = false;
        pausebutton.interactable = true;
        PauseDialoge.SetActive(false);
        Time.timeScale = 1;
    }
    public void RestartGame()
    {
        // timeScale is global and survives a level load, so it is set back to 1 before loading.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }
    public void NextButton()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    /// <summary>
    /// Closes the help dialog and starts play: the camera follows Car0 at distance 7, the controls
    /// and the siran audio are enabled, and isStarted becomes true.
    /// </summary>
    public void okclick()
    {
        helpDailouge.SetActive(false);
		if(isCarRobbery)
			GameObject.Find("Main Camera").GetComponent<SmoothFollow>().enabled = true;
		GameObject.Find("Main Camera").GetComponent<SmoothFollow>().distance = 7f;
		GameObject.Find("Main Camera").GetComponent<SmoothFollow>().SetTarget(GameObject.Find("Car0").transform);
        controls.SetActive(true);
        GameObject.Find("siran").GetComponent<AudioSource>().enabled = true;
        isStarted = true;
        Time.timeScale = 1;
    }

    public void MainMenuButton()
    {
        Time.timeScale = 1;
        Application.LoadLevel(1);
    }
    private Timer createTimer(int time)
    {
        t.SetTimeDuration(time);
        t.Start();

        return t;
    }

    /// <summary>
    /// Ids are 1 for a win, 2 for a loss and 3 for a crash; each sets IsGameOver, freezes time,
    /// pauses the timer and hides GameControls. Any id, even an unknown one, shows the interstitial
    /// on Android.
    /// </summary>
    public void GameOverMessage(int messageID)
    {
        #region GameOverWin
        if (messageID == 1)
        {

            GetComponent<AudioSource>().PlayOneShot(win);
            IsGameOver = true;
            Time.timeScale = 0;
            t.pause();
            Createdialoge(null);
            GameControls.SetActive(false);

        }
        #endregion

        #region GameOverLoose
        else if (messageID == 2)
        {
			

			GetComponent<AudioSource>().PlayOneShot(failed);
            IsGameOver = true;
            Time.timeScale = 0;
            t.pause();
            Createdialoge(GameOver);
            GameControls.SetActive(false);

        }
        #endregion

        #region Game Over breakind collider
        if (messageID == 3)
        {
            GetComponent<AudioSource>().PlayOneShot(failed);
            IsGameOver = true;
            Time.timeScale = 0;
            t.pause();
            Createdialoge(crashed);
            GameControls.SetActive(false);
        }
        #endregion
		if(Application.platform == RuntimePlatform.Android)
		{
			AdmobAd.Instance().ShowInterstitialAd();
			AdmobAd.Instance().LoadInterstitialAd(false);
		}
    }

    /// <summary>
    /// A null sprite means a win: the score is raised and saved, and the next level may unlock. Any
    /// sprite marks a failure, shown with the stored score unchanged and no Next button.
    /// </summary>
    private void Createdialoge(Sprite obj)
    {
        if (obj == null)
        {
            GameOverDialoge.SetActive(true);
            TimeGameOver.GetComponent<Text>().text = PlayerPrefs.GetInt("Seconds").ToString() + " Sec";
            ScoreGameOver.GetComponent<Text>().text = ScoreCalculator().ToString();
            // Example: at loaded level 4, 4 − 3 = 1, so a stored levels value of 1 (the default)
            // passes and becomes 2; the stored value only ever rises here.
            if (PlayerPrefs.GetInt("levels", 1) <= Application.loadedLevel - 3)
            {
                PlayerPrefs.SetInt("levels", Application.loadedLevel - 3 + 1);
            }
            // Next is offered only below level index 8.
            if (Application.loadedLevel < 8)
                Nextbutton.SetActive(true);

            else Nextbutton.SetActive(false);

        }
        else
        {
            GameOverDialoge.SetActive(true);
            TimeGameOver.GetComponent<Text>().text = PlayerPrefs.GetInt("Seconds").ToString() + " Sec";
            ScoreGameOver.GetComponent<Text>().text = PlayerPrefs.GetInt("Score").ToString();
            GameOverImage.GetComponent<Image>().sprite = obj;
            Nextbutton.SetActive(false);
        }
    }

    /// <summary>
    /// Both branches give the stored score plus 1000 (0 becomes 1000, 2500 becomes 3500), saved
    /// before it is returned.
    /// </summary>
    private int ScoreCalculator()
    {
        int score = PlayerPrefs.GetInt("Score") == 0 ? 1000 : PlayerPrefs.GetInt("Score") + 1000;
        PlayerPrefs.SetInt("Score", score);
        return score;
    }
    /// <summary>
    /// Deactivates each car whose name differs from selectedCar, so only the selected car stays
    /// active.
    /// </summary>
    private void carActive()
    {
        foreach (GameObject x in cars)
        {
            if (selectedCar != x.name)
            {
                x.SetActive(false);
            }
        }
    }

    private void startFollowing()
    {
        GameObject.Find("Main Camera").GetComponent<SmoothFollow>().enabled = true;
        GameObject.Find("Main Camera").GetComponent<SmoothFollow>().SetTarget(GameObject.Find("MAX").transform);
    }
}
