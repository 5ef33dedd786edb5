using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part. It builds the scenes UI_Scene and Game_Play as their scene
/// files would hold them, runs frames and hands the player's typed input to the scripts.
/// </summary>
public static class Program {

	/// <summary>The length in seconds of the frame that runs after each input.</summary>
	const float frame = 0.02f;

	const BindingFlags anyField = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	static readonly List<GameObject> roots = new List<GameObject>();

	public static void Main ()
	{
		Start();
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine(Play(line) ?? Status());
		}
	}

	/// <summary>Starts the program afresh: UI_Scene loads and its first frame runs.</summary>
	public static void Start ()
	{
		Engine.Scenes["UI_Scene"] = BuildUIScene;
		Engine.Scenes["Game_Play"] = BuildGamePlay;
		Engine.Boot("UI_Scene");
		Engine.RunFrame(frame);
	}

	/// <summary>One input of the player, then a frame. Returns why it could not be done, else null.</summary>
	public static string Play (string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int number = 0;
		if (words.Length == 0 || words.Length > 3 || words.Length == 3 && !int.TryParse(words[2], out number))
		{
			return "Cannot read: " + line;
		}
		string verb = words[0];
		if (verb == "wait")
		{
			if (words.Length != 2 || !int.TryParse(words[1], out number))
			{
				return "Cannot read: " + line;
			}
			for (int i = 0; i < number; i++)
			{
				Engine.RunFrame(1f);
			}
			return null;
		}
		GamePlayController play = GamePlayController.SharedInstance;
		GameObject car = play == null ? null : play.rccCamera.GetComponent<RCCCarCamera>().playerCar.gameObject;
		bool driving = verb == "enter" || verb == "exit", toggle = verb == "show" || verb == "hide";
		// "crash" stands alone; show, hide, enter and exit take a name; a button press takes a method.
		if (verb == "crash" ? words.Length != 1 : driving || toggle ? words.Length != 2 : words.Length < 2)
		{
			return "Cannot read: " + line;
		}
		if ((driving || verb == "crash") && car == null)
		{
			return "No car in play";
		}
		string name = driving || toggle ? words[1] : words[0];
		GameObject target = verb == "crash" ? car : Find(name);
		if (target == null)
		{
			return "No object " + name;
		}
		if (toggle)
		{
			target.SetActive(verb == "show");
		}
		else if (verb == "crash")
		{
			car.SendMessage("OnCollisionEnter");
		}
		else if (driving)
		{
			target.SendMessage(verb == "enter" ? "OnTriggerEnter" : "OnTriggerExit", car.GetComponent<Collider>());
		}
		else
		{
			target.SendMessage(words[1], words.Length == 3 ? number : null);
		}
		Engine.RunFrame(frame);
		return null;
	}

	/// <summary>A live object by name or tag, else a panel of UIManager (shown or not) by its field name.</summary>
	static GameObject Find (string name)
	{
		FieldInfo panel = typeof(UIManager).GetField(name, anyField);
		return GameObject.Find(name) ?? GameObject.FindGameObjectWithTag(name) ?? panel?.GetValue(UIManager.SharedInstance) as GameObject;
	}

	/// <summary>The scene, the panels shown, the progress, and in Game_Play the mission, time and health.</summary>
	public static string Status ()
	{
		UIManager ui = UIManager.SharedInstance;
		IEnumerable<Transform> panels = Enumerable.Range(0, ui.transform.childCount).Select(ui.transform.GetChild);
		string status = SceneManager.GetActiveScene().name + " | " + string.Join(" ", panels.Where(p => p.gameObject.activeSelf).Select(p => p.gameObject.name))
			+ " | level " + ui.CurrentSelectedLevel + ", difficulty " + ui.CurrentDifficultyLevel + ", cash " + ui.PlayerCash + ", hero " + ui.CurrentSelectedHero;
		GamePlayController play = GamePlayController.SharedInstance;
		if (play != null)
		{
			status += " | " + play.missionText.text + " | " + play.timeText.text + " | health " + play.healthSlider.value + "/" + play.healthSlider.maxValue;
		}
		return status;
	}

	static void BuildUIScene ()
	{
		GameObject audio = Obj("AudioManager");
		audio.AddComponent<AudioSource>();
		AudioManager sounds = audio.AddComponent<AudioManager>();
		foreach (string clip in new[] { "buttonClicked", "crash", "gameOver", "gameComplete", "gamePlayBG" })
		{
			Set(sounds, clip + "Clip", new AudioClip { name = clip });
		}

		GameObject heroes = Obj("heroes");
		heroes.tag = "UserHeroesRepo";
		for (int i = 0; i < 3; i++)
		{
			Obj("hero" + i, heroes);
		}

		GameObject ui = Obj("UIManager");
		UIManager manager = ui.AddComponent<UIManager>();
		foreach (string panel in new[] { "mainMenu", "vehiclSelectionMenu", "levelsMenu", "difficultyMenu", "levelUnlockPanel", "gamePausedMenu", "levelClearMenu", "gameOverMenu", "gameTimeOutPanel", "loadingPanel" })
		{
			Set(manager, panel, Obj(panel, ui, panel == "mainMenu"));
		}
		foreach ((string banner, GameObject panel) in new[] { ("pauseCrossPromo", manager.gamePausedMenu), ("levelClearCrossPromo", manager.levelClearMenu), ("timeOutCrossPromo", manager.gameTimeOutPanel), ("healthOutCrossPromo", manager.gameOverMenu) })
		{
			Set(manager, banner, Obj(banner, panel, false));
		}
		manager.diffText = Obj("diffText", manager.difficultyMenu).AddComponent<Text>();
		manager.playButton = Button("playButton", manager.mainMenu);
		Set(manager.vehiclSelectionMenu.AddComponent<UserHeroSelection>(), "unlockButton", Obj("unlockButton", manager.vehiclSelectionMenu, false));
		GameObject level = Button("level", Obj("prefabs", null, false)).gameObject;
		level.AddComponent<LevelButton>();
		Set(manager, "levelPrefab", level);
		Set(manager, "levelsParent", Obj("levelsParent", manager.levelsMenu).transform);
		Set(manager, "numberOfLevels", 20);
		// The editor's "Init Levels" context menu, run once while the scene was made.
		typeof(UIManager).GetMethod("InitLevels", anyField).Invoke(manager, null);
		Activate();
	}

	static void BuildGamePlay ()
	{
		for (int i = 1; i <= 9; i++)
		{
			GameObject car = Obj("car" + i);
			car.AddComponent<Collider>();
			car.AddComponent<RCCCarControllerV2>();
			car.AddComponent<CarHit>();
		}
		GameObject cam = Obj("Camera");
		GameObject controller = Obj("GamePlayController");
		GamePlayController play = controller.AddComponent<GamePlayController>();
		play.rccCamera = cam.AddComponent<Camera>();
		cam.AddComponent<RCCCamManager>();
		cam.AddComponent<RCCCarCamera>();

		play.parkingPlane = Obj("parkingPlane");
		play.parkingPlane.AddComponent<Collider>();
		play.parkingPlane.AddComponent<CheckDistance>();
		play.parkingPlane.AddComponent<ParentParkingTrigger>();
		GameObject zone = Obj("parkingZone", play.parkingPlane);
		zone.AddComponent<Collider>();
		zone.AddComponent<Parking>().des = Obj("destination", zone, false);

		// Each level: the spawn point, the parking spot, then 2 to 4 checkpoints.
		GameObject levels = Obj("levels");
		levels.AddComponent<Levels>();
		play._levels = new GameObject[20];
		for (int n = 1; n <= 20; n++)
		{
			play._levels[n - 1] = Obj("level" + n, levels);
			for (int i = 0; i < 4 + n % 3; i++)
			{
				Obj(i == 0 ? "spawn" : i == 1 ? "parkingSpot" : "point" + (i - 1), play._levels[n - 1]).transform.position = new Vector3(n * 100, 0, i * 20);
			}
		}
		play.green = new Material { name = "green" };
		play.yellow = new Material { name = "yellow" };
		play.cube = Obj("checkpoint", Obj("prefabs", null, false));
		play.cube.AddComponent<Renderer>();
		play.cube.AddComponent<Collider>();
		play.cube.AddComponent<HitPickable>().green = play.green;

		play.controllerCanvas = Obj("controllerCanvas");
		play.camButtons = new Image[4];
		for (int i = 0; i < 4; i++)
		{
			play.camButtons[i] = Button("cameraButton" + (i + 1), play.controllerCanvas).image;
			play.camButtons[i].color = new Color(1, 1, 1, 0);
		}
		play.fwd = new Sprite { name = "fwd" };
		play.bwd = new Sprite { name = "bwd" };
		play.togl = Button("toggle", play.controllerCanvas);
		play.togl.image.sprite = play.fwd;
		play.forward = Button("forward", play.controllerCanvas);
		play.backward = Button("backward", play.controllerCanvas);
		play.healthSlider = Obj("healthSlider", controller).AddComponent<Slider>();
		play.timeText = Obj("timeText", controller).AddComponent<Text>();
		play.missionText = Obj("missionText", controller).AddComponent<Text>();
		Activate();
	}

	/// <summary>
	/// A scene object. Roots are built inactive and activated once the scene is wired, so that
	/// Awake finds its fields set; an inactive root stays so (a holder of prefabs).
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
		{
			g.transform.parent = parent.transform;
			g.SetActive(active);
		}
		else
		{
			g.SetActive(false);
			if (active)
			{
				roots.Add(g);
			}
		}
		return g;
	}

	static Button Button (string name, GameObject parent)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<Image>();
		return g.AddComponent<Button>();
	}

	/// <summary>Sets a serialized field, private or not, as the scene file does.</summary>
	static void Set (object target, string field, object value)
	{
		target.GetType().GetField(field, anyField).SetValue(target, value);
	}

	static void Activate ()
	{
		roots.ForEach(root => root.SetActive(true));
		roots.Clear();
	}
}
