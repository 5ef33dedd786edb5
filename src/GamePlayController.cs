/*
 * Runs one level of Game_Play: it places the car, the parking plane and a chain of pickable cubes
 * at the children of the selected level object, counts the level time down, and handles the camera
 * and drive-direction buttons. Awake picks the car and the camera target so that Start can
 * position them. Other scripts act through SharedInstance: HitPickable advances the cubes and
 * CheckDistance calls gameWin. CarHit and UIManager stop or resume play through Time.timeScale,
 * controllerCanvas and the timer fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class GamePlayController : MonoBehaviour {

    /// <summary>
    /// Position in the pickable chain of the current yellow cube, where 0 is level child 2; the
    /// cube sits at child curPick + 2.
    /// </summary>
    private int curPick;

    public float time;
    public float currentTime;

    public GameObject parkingPlane;

    public GameObject controllerCanvas;

    public Slider healthSlider;

    public Camera rccCamera;

    public Text timeText;
    public Text missionText;

    /// <summary>
    /// While true, Update leaves the countdown alone; outOfTime sets it and UIManager's time-out
    /// resume clears it.
    /// </summary>
    public bool timeOut;
    

    GameObject curCar,curPickable;

    int currentCamera;

    public Image[] camButtons;

    public GameObject cube;
    int curLevel;

    int noOfPickables;

    public GameObject[] _levels;

    public Button togl;

    public Sprite fwd, bwd;
    public Button forward, backward;


	public Material green;
	public Material yellow;

    private static GamePlayController _instance;

    public static GamePlayController SharedInstance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
        // Runs in Awake so curCar and the camera target are set before Start's setLevelValues
        // moves the car.
        enableCurrentLevelCar();
    }
    // Use this for initialization
    void Start () {
        timeOut = false;
        currentCamera = 0;

		UIManager.SharedInstance.mainMenu.SetActive(false);
        UIManager.SharedInstance.difficultyMenu.SetActive(false);
        UIManager.SharedInstance.levelsMenu.SetActive(false);
        curLevel = UIManager.SharedInstance.CurrentSelectedLevel;
        // Level children follow a fixed layout: child 0 is the car start, child 1 the parking
        // plane, the rest are pickable spots, so 6 children give 4 pickables. setLevelValues needs
        // at least two spots.
        noOfPickables = _levels[curLevel-1].transform.childCount-2;

        print("Total number of pickables are " + noOfPickables);

        setLevelValues();
         
        UIManager.SharedInstance.HideLoadingPanel();
		controllerCanvas.gameObject.SetActive(true);

        forward.gameObject.SetActive(true);
        forward.interactable = true;
        backward.interactable = false;
        backward.gameObject.SetActive(false);

			
		// Game_Play can be loaded while timeScale is still 0, as level-clear Play Next does, so
		// play is restarted here.
		Time.timeScale = 1f;
	}
	
	// Update is called once per frame
	void Update () {
        if (!timeOut)
        {
            // The countdown stops once it falls to 1 second or less. The frame that crosses that
            // line can still show 00:00.
            if (currentTime > 1)
            {
                currentTime -= Time.deltaTime;
                timeText.text = formatTime(currentTime);
            }
            else
            {
                outOfTime();
            }
        }
    }

    string formatTime(float t)
    {
        // For example, t = 75.4 gives "01:15" and t = 754 gives "12:34".
        int mins = (int)t / 60;
        int secs = (int)t % 60;
        return mins.ToString("00") + ":" + secs.ToString("00");
    }

    void outOfTime()
    {
		timeOut = true;

        // A time scale of 0 also makes Time.deltaTime 0, which freezes the countdown as well as
        // physics.
        Time.timeScale = 0f;
        controllerCanvas.gameObject.SetActive(false);
	    UIManager.SharedInstance.ShowTimeOutPanel();
    }

    /// <summary>
    /// Called when the green cube is collected: the yellow cube turns green and, while spots
    /// remain, a new yellow cube appears at the next one. With 4 spots, collecting spot 0 greens
    /// spot 1 and spawns spot 2; once spot 3 exists, collections only recolor.
    /// </summary>
    public void nextPickable ()
    {
        curPickable.GetComponent<Renderer>().material = green;
        curPickable.tag = "green";
        if (curPick < noOfPickables-1)
        {
            curPick++;
            curPickable = Instantiate(cube, _levels[curLevel - 1].transform.GetChild(curPick + 2).gameObject.transform.position, _levels[curLevel - 1].transform.GetChild(curPick + 2).gameObject.transform.rotation);
            curPickable.GetComponent<Renderer>().material = yellow;
            curPickable.tag = "yellow";
        }
    }


    void enableCurrentLevelCar()
    {
        // Levels 1 to 9 use the car named after the level, e.g. "car4" for level 4; higher levels
        // pick car2 to car9, since the int Range excludes its upper bound.
        int cur;
        if (UIManager.SharedInstance.CurrentSelectedLevel <= 9)
        {
            
            cur = UIManager.SharedInstance.CurrentSelectedLevel;
        }
        else
        {
            cur = Random.Range (2,10 );
        }

        curCar = GameObject.Find("car"+cur);
        rccCamera.GetComponent<RCCCarCamera>().playerCar = GameObject.Find("car"+cur).transform;
    }



    public void OnPauseGameClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		Time.timeScale = 0;
        controllerCanvas.gameObject.SetActive(false);
		UIManager.SharedInstance.gamePausedMenu.SetActive(true);
		AdsManager.SharedInstance.ShowVideoInterstitialAds();
	}

	void setLevelValues()
    {
        AudioManager.SharedInstance.PlayGamePlayBGSound();

        int cLevel = curLevel - 1;

        missionText.text = "Level # " + curLevel;

		// Ten seconds per pickable plus ten: 4 pickables give 50 seconds, shown as "00:50".
		time = noOfPickables * 10 + 10;

        currentTime = time;
        curCar.transform.position = _levels[cLevel].transform.GetChild(0).transform.position;
        curCar.transform.rotation = _levels[cLevel].transform.GetChild(0).transform.rotation;

        parkingPlane.transform.position = _levels[cLevel].transform.GetChild(1).transform.position;
        parkingPlane.transform.rotation = _levels[cLevel].transform.GetChild(1).transform.rotation;

        curCar.GetComponent<RCCCarControllerV2>().canControl = true;
        curCar.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
		rccCamera.GetComponent<RCCCamManager>().enabled = true;
        rccCamera.GetComponent<RCCCamManager>().ChangeCamera(1);
        newCamPosition(0);
		// Spot 0 starts green and spot 1 yellow, so the chain begins at index 1 and curPickable
		// ends on the yellow cube.
		curPick = 1;
        curPickable = Instantiate(cube, _levels[cLevel].transform.GetChild(2).gameObject.transform.position, _levels[cLevel].transform.GetChild(2).gameObject.transform.rotation);
        curPickable.GetComponent<Renderer>().material = green;
        curPickable.tag = "green";
        curPickable = Instantiate(cube, _levels[cLevel].transform.GetChild(3).gameObject.transform.position, _levels[cLevel].transform.GetChild(3).gameObject.transform.rotation);
        curPickable.GetComponent<Renderer>().material = yellow;
        curPickable.tag = "yellow";
	}

	public void gameWin()
    {
        int currLevel = UIManager.SharedInstance.CurrentSelectedLevel;
		Time.timeScale = 0;
        controllerCanvas.gameObject.SetActive(false);
		UIManager.SharedInstance.ShowGameClear();
        // Unlocks the next level only if this one's flag for the current difficulty is set: with
        // difficulty 2, winning level 3 while "_level_2_3" is 1 sets "_level_2_4".
        if (PlayerPrefs.GetInt("_level_"+UIManager.SharedInstance.CurrentDifficultyLevel+"_" + currLevel, 0) == 1)
		{
			print("Current level " + currLevel);
			currLevel++;
            print("Game win increment next level");
			print("Next Level " +  currLevel);

            PlayerPrefs.SetInt("_level_" + UIManager.SharedInstance.CurrentDifficultyLevel + "_" + currLevel, 1);
        }

    }

    /// <summary>
    /// Each camera button passes a 1-based camera number to RCCCamManager and the matching 0-based
    /// index to newCamPosition, so camButtons needs at least four entries.
    /// </summary>
    public void camera01()
    {
	    AudioManager.SharedInstance.PlayButtonClickedSound();
		rccCamera.GetComponent<RCCCamManager>().ChangeCamera(1);
        newCamPosition(0);
    }

    public void camera02()
    {
	    AudioManager.SharedInstance.PlayButtonClickedSound();
		rccCamera.GetComponent<RCCCamManager>().ChangeCamera(2);
        newCamPosition(1);
    }

    public void camera03()
    {
	    AudioManager.SharedInstance.PlayButtonClickedSound();
		rccCamera.GetComponent<RCCCamManager>().ChangeCamera(3);
        newCamPosition(2);
    }

    public void camera04()
    {
	    AudioManager.SharedInstance.PlayButtonClickedSound();
		print("CAmera 04 button ");
        rccCamera.GetComponent<RCCCamManager>().ChangeCamera(4);
        newCamPosition(3);
    }

    /// <summary>
    /// Shows only the chosen camera button by setting the previous one's alpha to 0 and the new
    /// one's to 1; currentCamera remembers which to fade next time.
    /// </summary>
    void newCamPosition ( int camPos)
    {
        Color tempColor;
        tempColor = camButtons[currentCamera].color;
        tempColor.a = 0f;
        camButtons[currentCamera].color = tempColor;


        currentCamera = camPos;
        tempColor = camButtons[currentCamera].color;
        tempColor.a = 1f;
        camButtons[currentCamera].color = tempColor;

    }

    public void toggleControl ()
    {
        
        // The toggle sprite records the drive direction: fwd shows the forward button, bwd the
        // backward one. A sprite matching neither leaves the buttons unchanged.
        if (togl.image.sprite == fwd)
        {
            togl.image.sprite = bwd;

            backward.gameObject.SetActive(true);
            backward.interactable = true;
            forward.interactable = false;
            forward.gameObject.SetActive(false);
        } else if (togl.image.sprite == bwd)
        {
            togl.image.sprite = fwd;

            forward.gameObject.SetActive(true);
            forward.interactable = true;
            backward.interactable = false;
            backward.gameObject.SetActive(false);
        }
    }
}
