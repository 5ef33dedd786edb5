/*
 * Drives the menus and end-of-level panels of both scenes and stores the player's choices in
 * PlayerPrefs. The first instance survives scene loads, so any panel it opened stays open until a
 * handler hides it. Menus run main, difficulty, levels, then Game_Play, while pause, game-over,
 * time-out and level-clear panels appear during play. Each rewarded-video button assigns
 * AdsManager.OnRewardedVideoCompleted just before showing the video, so what a finished video does
 * depends on the button pressed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour {

	[SerializeField]
	public GameObject mainMenu;

	[SerializeField]
	public GameObject vehiclSelectionMenu;

	[SerializeField]
	public GameObject levelsMenu;

	[SerializeField]
	public GameObject difficultyMenu;

	[SerializeField]
	public GameObject levelUnlockPanel;

	[SerializeField]
	public GameObject gamePausedMenu;

	[SerializeField]
	public GameObject levelClearMenu;

	[SerializeField]
	public GameObject gameOverMenu;

	[SerializeField]
	public GameObject gameTimeOutPanel;

	[SerializeField]
	private GameObject loadingPanel;

	[SerializeField]
	private int numberOfLevels;

	[SerializeField]
	private GameObject levelPrefab;

	[SerializeField]
	private Transform levelsParent;

	[SerializeField]
	private GameObject pauseCrossPromo;

	[SerializeField]
	private GameObject levelClearCrossPromo;

	[SerializeField]
	private GameObject timeOutCrossPromo;

	[SerializeField]
	private GameObject healthOutCrossPromo;

	/// <summary>
	/// Level tapped on the unlock panel, held until a rewarded video grants it; 0 means none is
	/// pending.
	/// </summary>
	private int videoLevelSelected;

    public Button playButton;

    public Text diffText;

    private bool videoButtonClicked;

    private static UIManager _instance;

    public static UIManager SharedInstance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// These properties read PlayerPrefs on every get and write on every set, so values persist
    /// across runs; missing keys give hero 0, cash 0, level 1 and difficulty 1.
    /// </summary>
    public int CurrentSelectedHero
    {
        get
        {
            return PlayerPrefs.GetInt("_selectedUserHero", 0);
        }
        set
        {
            PlayerPrefs.SetInt("_selectedUserHero", value);
        }
    }

    public int PlayerCash
    {
        get
        {
            return PlayerPrefs.GetInt("_cash", 0);
        }
        set
        {
            PlayerPrefs.SetInt("_cash", value);
        }
    }

    public int CurrentSelectedLevel
    {
        get
        {
            return PlayerPrefs.GetInt("_currentLevel", 1);
        }
        set
        {
            PlayerPrefs.SetInt("_currentLevel", value);
        }
    }

    public int CurrentDifficultyLevel
    {
        get
        {
            return PlayerPrefs.GetInt("_difficulty", 1);
        }
        set
        {
            PlayerPrefs.SetInt("_difficulty", value);
        }
    }

	void Awake ()
	{
	    // The first instance survives scene loads. Any later copy is destroyed at once, so
	    // SharedInstance always points at the original. A copy wakes each time UI_Scene loads again,
	    // so the loading panel the original showed for that load is hidden here.
	    if (_instance == null)
	    {
	        _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
	    else
	    {
	        _instance.HideLoadingPanel();
	        DestroyImmediate(this.gameObject);
	    }
	}

	void OnEnable ()
	{
	    HideLoadingPanel();
	}

	// Use this for initialization
	void Start ()
	{
		videoLevelSelected = 0;
	    // Start runs once for the surviving instance, since copies are destroyed in Awake, so this
	    // reset happens only on the first UI_Scene load.
	    mainMenu.SetActive(true);
		levelsMenu.SetActive(false);
		vehiclSelectionMenu.SetActive(false);
		gamePausedMenu.SetActive(false);
		levelClearMenu.SetActive(false);
		difficultyMenu.SetActive(false);
		gameOverMenu.SetActive(false);
	    loadingPanel.SetActive(false);
		levelUnlockPanel.SetActive(false);
	    videoButtonClicked = false;
	}

    public void ShowLoadingPanel()
    {
        loadingPanel.SetActive(true);
    }

    public void HideLoadingPanel()
    {
        loadingPanel.SetActive(false);
    }

    public void ShowGameOver()
    {
	    // The check keeps a second call from replaying the sound and ads while the menu is already
	    // showing.
	    if (!gameOverMenu.activeSelf)
	    {
			AudioManager.SharedInstance.PlayGameOverSound();
		    gameOverMenu.SetActive(true);
		    CrossPromoManager.SharedInstance.LoadBannerAd(healthOutCrossPromo);
		    AdsManager.SharedInstance.ShowAds();
	    }
    }

	public void ShowTimeOutPanel()
	{
		if (!gameTimeOutPanel.activeSelf)
		{
			AudioManager.SharedInstance.PlayGameOverSound();
			gameTimeOutPanel.SetActive(true);
			CrossPromoManager.SharedInstance.LoadBannerAd(timeOutCrossPromo);
			AdsManager.SharedInstance.ShowAds();
		}
	}

	public void ShowGameClear()
	{
		AudioManager.SharedInstance.PlayGameCompleteSound();
		levelClearMenu.SetActive(true);
		CrossPromoManager.SharedInstance.LoadBannerAd(levelClearCrossPromo);
		AdsManager.SharedInstance.ShowAds();
	}

	#region Main Menu Button Delegates
    /// <summary>
    /// Play leads to the difficulty menu; OnDifficultySelectionNextClicked then opens the levels
    /// menu, and OnLevelsMenuNextClicked loads Game_Play.
    /// </summary>
    public void OnMainMenuPlayNextClicked()
    {
		AudioManager.SharedInstance.PlayButtonClickedSound();
		mainMenu.SetActive(false);
		difficultyMenu.SetActive(true);

	}

	public void OnMainMenuMoreGamesClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		AdsManager.SharedInstance.ShowMoreGames();
	}

	public void OnMainMenuEarnCashClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		// The handler adds the reward to PlayerCash, which saves it to PlayerPrefs at once.
		AdsManager.SharedInstance.OnRewardedVideoCompleted = (reward) =>
		{
			PlayerCash += reward;
		};
		AdsManager.SharedInstance.ShowRewardedVideoAds();
	}

	public void OnMainMenuRateUsClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		RateUs.SharedInstance.ShowRateUs(true);
	}

	public void OnMainMenuLikeUsClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		Application.OpenURL("https://www.facebook.com/samplestudio/");
	}
	#endregion



	#region LevelsMenu Button Delegates

	public void OnLevelsMenuNextClicked()
	{
		// The panel stays up until the new scene's GamePlayController.Start hides it.
		ShowLoadingPanel();
		SceneManager.LoadScene("Game_Play");
	}

	public void OnLevelsMenuBackClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		difficultyMenu.SetActive(true);
		levelsMenu.SetActive(false);
		AdsManager.SharedInstance.ShowInterstitialAds();
	}

    #endregion

    #region Vehicle Selection Button Delegates
    public void OnUserHeroSelectionNextClicked()
    {
	    AudioManager.SharedInstance.PlayButtonClickedSound();
		Debug.Log("OnUserHeroSelectionNextClicked: check if selected vehicle is unlocked.");
	    bool unlocked = true;
	    if (unlocked)
	    {
		    vehiclSelectionMenu.SetActive(false);
		    levelsMenu.SetActive(true);
	    }
    }

    public void OnUserHeroSelectionBackClicked()
    {
	    AudioManager.SharedInstance.PlayButtonClickedSound();
		mainMenu.SetActive(true);
        vehiclSelectionMenu.SetActive(false);
	    AdsManager.SharedInstance.ShowInterstitialAds();
	}
    #endregion


    #region Difficulty Selection Button Delegates
    public void OnDifficultySelectionNextClicked()
    {
	    AudioManager.SharedInstance.PlayButtonClickedSound();
		levelsMenu.SetActive(true);
		difficultyMenu.SetActive(false);
	}

	public void OnDifficultySelectionBackClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		mainMenu.SetActive(true);
		difficultyMenu.SetActive(false);
		AdsManager.SharedInstance.ShowInterstitialAds();
	}

	public void OnDifficultySelectionD1()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		diffText.text = "Kids mode.\n " + "You are allowed to make 10 hits.";
		// CarHit reads this in Start: 1, 2 and 3 give 10, 3 and 1 hits, as the texts say.
		CurrentDifficultyLevel = 1;
	}

	public void OnDifficultySelectionD2()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		diffText.text = "Drive safley.\n" + "Only 3 hits are allowed.";
		CurrentDifficultyLevel = 2;
	}

	public void OnDifficultySelectionD3()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		diffText.text = "Drive like a pro.\n" + "Just one hit and you are failed.";
		CurrentDifficultyLevel = 3;
	}
	#endregion

	#region PauseMenu Button Delegates
	public void OnPauseGameClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		// Unlike GamePlayController's pause, this leaves controllerCanvas visible.
		Time.timeScale = 0;
		gamePausedMenu.SetActive(true);
		CrossPromoManager.SharedInstance.LoadBannerAd(pauseCrossPromo);
		AdsManager.SharedInstance.ShowVideoInterstitialAds();
	}

    public void OnLevelRestartClicked()
    {
	    AudioManager.SharedInstance.PlayButtonClickedSound();
		// This object survives the reload, so every end-of-level panel is hidden and time
		// restarted before Game_Play loads again.
		Time.timeScale = 1;
		gamePausedMenu.SetActive(false);
		levelClearMenu.SetActive(false);
		gameOverMenu.SetActive(false);
		gameTimeOutPanel.SetActive(false);
		ShowLoadingPanel();
		SceneManager.LoadScene("Game_Play");
	}

	public void OnMainMenuClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		ShowLoadingPanel();
		Time.timeScale = 1;
		gamePausedMenu.SetActive(false);
		levelClearMenu.SetActive(false);
		gameOverMenu.SetActive(false);
		levelsMenu.SetActive(false);
		gameTimeOutPanel.SetActive(false);
		difficultyMenu.SetActive(false);
		// The main menu is shown here because Start does not run again for this surviving object;
		// the UI_Scene copy's Awake hides the loading panel.
		mainMenu.SetActive(true);
		AdsManager.SharedInstance.ShowInterstitialAds();
		SceneManager.LoadScene("UI_Scene");
	}

	public void OnPauseMenuResumeClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		Time.timeScale = 1;
		// Brings back the on-screen controls that the pause and game-over paths hide.
		GamePlayController.SharedInstance.controllerCanvas.gameObject.SetActive(true);
		gamePausedMenu.SetActive(false);
	}
    #endregion

    #region LevelClear MenuButton

	public void OnLevelClearPlayNextClicked()
    {
		AudioManager.SharedInstance.PlayButtonClickedSound();
		levelClearMenu.SetActive(false);
		int nextCurrentLevel = CurrentSelectedLevel + 1;
	    // Reads the flag that GamePlayController.gameWin sets; without it the same level loads
	    // again. At level 20 or above the next level is random from 1 to 20, since the int Range
	    // excludes 21. On difficulty 1, level 7 with "_level_1_8" set moves to 8.
	    int nextLevelUnlocked = PlayerPrefs.GetInt("_level_"+CurrentDifficultyLevel+"_" + nextCurrentLevel, 0);
		if (nextLevelUnlocked == 1)
		{
			if (CurrentSelectedLevel >= 20)
			{
				CurrentSelectedLevel = UnityEngine.Random.Range(1, 21);
			}
			else
			{
				CurrentSelectedLevel++;
			}
		}
		// Time.timeScale is still 0 from gameWin; GamePlayController.Start restores it.
		SceneManager.LoadScene("Game_Play");
	}
	#endregion

	#region LevelMenu Methods
	/// <summary>
	/// Editor context-menu action that fills levelsParent with numberOfLevels copies of levelPrefab
	/// named "1" upward, at unit scale and the parent's origin.
	/// </summary>
	[ContextMenu("Init Levels")]
	void InitLevels()
	{
		for (int i = 0; i < numberOfLevels; i++)
		{
			GameObject level = Instantiate(levelPrefab, levelsParent);
			level.name = (i + 1).ToString();
			level.transform.localScale = Vector3.one;
			level.transform.localPosition = Vector3.zero;
		}
	}

	public void showLevelUnlockPanel(int n)
	{
		levelUnlockPanel.SetActive(true);
		// Remembers which locked level was tapped so the video reward can open it.
		videoLevelSelected = n;
	}

	public void OnLevelUnlockVideoButton(){
		AudioManager.SharedInstance.PlayButtonClickedSound();
		// Only a completed video selects the stored level and loads it; the back button just
		// closes the panel.
		AdsManager.SharedInstance.OnRewardedVideoCompleted = (reward) =>
		{
			levelUnlockPanel.SetActive(false);
			CurrentSelectedLevel = videoLevelSelected;
			videoLevelSelected = 0;
			OnLevelsMenuNextClicked();
		};
		AdsManager.SharedInstance.ShowRewardedVideoAds();
	}

	public void OnLevelUnlockBackButton(){
		AudioManager.SharedInstance.PlayButtonClickedSound();
		levelUnlockPanel.SetActive(false);
	}
	#endregion

	public void OnHealthOutResumeButton()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		//show ad then resume gameplay.
		AdsManager.SharedInstance.OnRewardedVideoCompleted = (reward) =>
		{
	        // The car that GamePlayController placed for the level, which the camera follows.
	        CarHit _carHit = GamePlayController.SharedInstance.rccCamera.GetComponent<RCCCarCamera>().playerCar.GetComponent<CarHit>();
	        // restartLevel halves the car's maximum hits and unfreezes time, so repeated
	        // health-out resumes give fewer hits, e.g. 10, then 5, then 2.
	        _carHit.restartLevel();
		};
		AdsManager.SharedInstance.ShowRewardedVideoAds();
	}

	public void OnTimeOutResumeButton()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		//resume gameplay with 30% of the level time.
		AdsManager.SharedInstance.OnRewardedVideoCompleted = (reward) =>
		{
			//Resume gameplay
			GamePlayController.SharedInstance.currentTime = GamePlayController.SharedInstance.time * 0.3f;
			// Clearing timeOut lets Update count down again.
			GamePlayController.SharedInstance.timeOut = false;
			gameTimeOutPanel.SetActive(false);
			GamePlayController.SharedInstance.controllerCanvas.gameObject.SetActive(true);
			Time.timeScale = 1f;
		};
		AdsManager.SharedInstance.ShowRewardedVideoAds();
	}
}
