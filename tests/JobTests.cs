/*
 * Each test plays one job of the game from a fresh start through typed inputs, the same lines that
 * Program.Play reads: "UIManager OnMainMenuPlayNextClicked" presses a button by object and method,
 * and "enter parkingPlane" drives the car in. The returned text is checked against the status line
 * that Program.Status builds: scene, shown panels, progress, and in Game_Play the mission, time
 * and health. Some tests also read the scene objects or the printed output of the stubbed sounds,
 * ads and services. Time.timeScale is checked after pauses, because the menus stop and restart
 * play through it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, played from the start.</summary>
public class JobTests : PlayTest {

	[Fact]
	public void MainMenuPlayOpensTheDifficultyMenu ()
	{
		Assert.StartsWith("UI_Scene | difficultyMenu |", Play("UIManager OnMainMenuPlayNextClicked"));
	}

	[Fact]
	public void DifficultyIsStoredThenNextOrBack ()
	{
		Assert.Contains("difficulty 2", Play("UIManager OnMainMenuPlayNextClicked", "UIManager OnDifficultySelectionD2"));
		Printed();
		Assert.StartsWith("UI_Scene | mainMenu |", Play("UIManager OnDifficultySelectionBackClicked"));
		Assert.Contains("Ad: interstitial", Printed());
		Assert.StartsWith("UI_Scene | levelsMenu |", Play("UIManager OnMainMenuPlayNextClicked", "UIManager OnDifficultySelectionNextClicked"));
	}

	[Fact]
	public void LevelsMenuNextPlaysTheSelectedLevelAndBackReturns ()
	{
		Play("UIManager OnMainMenuPlayNextClicked", "UIManager OnDifficultySelectionNextClicked");
		Printed();
		Assert.StartsWith("UI_Scene | difficultyMenu |", Play("UIManager OnLevelsMenuBackClicked"));
		Assert.Contains("Ad: interstitial", Printed());
		Play("UIManager OnDifficultySelectionNextClicked");
		// Sent directly rather than through Play, so no frame runs: LoadScene only marks Game_Play
		// as pending, and the loading panel can be seen before the next frame builds the scene.
		GameObject.Find("UIManager").SendMessage("OnLevelsMenuNextClicked");
		Assert.True(Shown("loadingPanel"));
		// The two spaces come from joining an empty list, since no UIManager panel is shown in
		// play.
		Assert.StartsWith("Game_Play |  | level 1", Play("wait 1"));
		Assert.Equal("Level # 1", Game.missionText.text);
	}

	[Fact]
	public void VehicleSelectionShowsOneHeroWrappingBothWays ()
	{
		Play("show vehiclSelectionMenu", "hide mainMenu");
		// There are three heroes, so stepping back from hero 0 wraps to 2, and stepping forward
		// goes 2 to 0, then 0 to 1.
		int[] expected = { 0, 2, 0, 1 };
		string[] presses = { null, "OnPreviousHeroClicked", "OnNextHeroClicked", "OnNextHeroClicked" };
		for (int i = 0; i < presses.Length; i++)
		{
			if (presses[i] != null)
			{
				Assert.Contains("hero " + expected[i], Play("vehiclSelectionMenu " + presses[i]));
			}
			Assert.Equal(new[] { expected[i] }, Enumerable.Range(0, 3).Where(h => Shown("hero" + h)));
		}
		Assert.StartsWith("UI_Scene | levelsMenu |", Play("UIManager OnUserHeroSelectionNextClicked"));
		Assert.StartsWith("UI_Scene | mainMenu |", Play("show vehiclSelectionMenu", "UIManager OnUserHeroSelectionBackClicked", "hide levelsMenu"));
		// Leaving the selection menu hides the hero that was shown there.
		Assert.False(Shown("hero1"));
	}

	[Fact]
	public void EarnCashAddsTheVideoReward ()
	{
		// Each press plays the stubbed rewarded video, which always finishes and hands on
		// rewardAmount 100, so two presses give 200.
		Assert.Contains("cash 200", Play("UIManager OnMainMenuEarnCashClicked", "UIManager OnMainMenuEarnCashClicked"));
	}

	[Fact]
	public void MainMenuExtras ()
	{
		Play("UIManager OnMainMenuMoreGamesClicked", "UIManager OnMainMenuRateUsClicked", "UIManager OnMainMenuLikeUsClicked");
		string printed = Printed();
		Assert.Contains("Ad: more games page", printed);
		Assert.Contains("Rate us prompt: True", printed);
		Assert.Contains("Open URL: https://www.facebook.com/samplestudio/", printed);
	}

	[Fact]
	public void LevelStartPlacesTheLevel ()
	{
		// Level 1 was built with 4 + 1 % 3 = 5 children (spawn, parkingSpot, point1 to point3), so
		// the time checked below is (5 - 2) * 10 + 10 = 40.
		Assert.StartsWith("Game_Play |  | level 1, difficulty 1, cash 0, hero 0 | Level # 1 | 00:39 | health 10/10", StartLevel(1));
		Transform level = Game._levels[0].transform;
		GameObject car = GameObject.Find("car1");
		Assert.Same(car.transform, Game.rccCamera.GetComponent<RCCCarCamera>().playerCar);
		Assert.Equal(level.GetChild(0).position, car.transform.position);
		Assert.Equal(level.GetChild(1).position, Game.parkingPlane.transform.position);
		Assert.Equal((level.childCount - 2) * 10 + 10, Game.time);
		// The first checkpoint sits on point1 tagged green; the next, tagged yellow, sits on
		// point2.
		Assert.Equal(level.GetChild(2).position, GameObject.FindGameObjectWithTag("green").transform.position);
		Assert.Equal(level.GetChild(3).position, GameObject.FindGameObjectWithTag("yellow").transform.position);
		Assert.Same(Game.yellow, GameObject.FindGameObjectWithTag("yellow").GetComponent<Renderer>().material);
		Assert.True(car.GetComponent<RCCCarControllerV2>().engineRunning && car.GetComponent<RCCCarControllerV2>().canControl);
		Assert.Equal(1, Game.rccCamera.GetComponent<RCCCamManager>().cameraMode);
		// Camera mode 1 starts, so only the first of the four camera buttons is opaque.
		Assert.Equal(new float[] { 1, 0, 0, 0 }, Game.camButtons.Select(b => b.color.a));
		Assert.True(Shown("forward") && !Shown("backward"));
		Assert.Contains("Sound: gamePlayBG (loop)", Printed());
	}

	[Fact]
	public void CountdownTimesOutAndTheVideoGivesTimeBack ()
	{
		StartLevel(1);
		// Each of the five waited frames lasts a second, taking the clock from 00:39 to 00:34.
		Assert.Contains("| 00:34 |", Play("wait 5"));
		Printed();
		// Thirty-five more seconds run the clock out, which pauses play and hides the driving
		// controls.
		Assert.Contains("| gameTimeOutPanel |", Play("wait 35"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("timeOutCrossPromo") && !Shown("controllerCanvas"));
		Assert.Contains("Sound: gameOver", Printed());
		Assert.StartsWith("Game_Play |  | level 1, difficulty 1, cash 0, hero 0 | Level # 1 | 00:11 |", Play("UIManager OnTimeOutResumeButton"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("controllerCanvas"));
	}

	[Fact]
	public void GreenCheckpointGivesWayToTheNext ()
	{
		StartLevel(1);
		GameObject first = GameObject.FindGameObjectWithTag("green"), second = GameObject.FindGameObjectWithTag("yellow");
		Play("enter yellow");
		// Driving into the yellow checkpoint changes nothing; only the green one counts.
		Assert.Equal(new[] { "green", "yellow" }, new[] { first.tag, second.tag });
		Assert.True(first.activeSelf);
		Play("enter green");
		Assert.False(first.activeSelf);
		Assert.Equal("green", second.tag);
		Assert.Same(Game.green, second.GetComponent<Renderer>().material);
		// Once the first green checkpoint is passed, the yellow marker moves on to point3, the
		// level's fifth child.
		Assert.Equal(Game._levels[0].transform.GetChild(4).position, GameObject.FindGameObjectWithTag("yellow").transform.position);
	}

	[Fact]
	public void CrashesTakeHealthUntilGameOverAndTheReviveHalvesIt ()
	{
		// Level 2 starts with a health of 3, where level 1 starts with 10.
		Assert.EndsWith("health 3/3", StartLevel(2));
		Assert.EndsWith("health 2/3", Play("crash"));
		Printed();
		Assert.Contains("| gameOverMenu |", Play("crash", "crash", "crash"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("healthOutCrossPromo"));
		string printed = Printed();
		// Across all three crashes, the game-over sound and the banner each come once.
		Assert.Single(printed.Split('\n'), l => l.StartsWith("Sound: gameOver"));
		Assert.Single(printed.Split('\n'), l => l.StartsWith("Ad: banner"));
		Assert.StartsWith("Game_Play |  |", Play("UIManager OnHealthOutResumeButton"));
		Assert.EndsWith("health 1/1", Program.Status());
		Assert.Equal(1, Time.timeScale);
		// One more crash and a second revive leave no health at all.
		Assert.EndsWith("health 0/0", Play("crash", "UIManager OnHealthOutResumeButton"));
	}

	[Fact]
	public void ParkingZoneMarkerAndParkingSpotWin ()
	{
		StartLevel(1);
		// Entering the outer zone shows the destination marker, and leaving it hides the marker
		// again.
		Play("enter parkingZone");
		Assert.True(Shown("destination"));
		Play("exit parkingZone");
		Assert.False(Shown("destination"));
		Printed();
		// Driving onto the parking plane itself clears the level and stops time.
		Assert.Contains("| levelClearMenu |", Play("enter parkingPlane"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("levelClearCrossPromo"));
		Assert.Contains("Sound: gameComplete", Printed());
	}

	[Fact]
	public void PauseThenResumeRestartOrMainMenu ()
	{
		StartLevel(1);
		Assert.Contains("| gamePausedMenu |", Play("UIManager OnPauseGameClicked"));
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("Game_Play |  |", Play("UIManager OnPauseMenuResumeClicked"));
		Assert.Equal(1, Time.timeScale);
		GamePlayController before = Game;
		// The controller's own pause button opens the same menu and also hides the driving
		// controls.
		Assert.Contains("| gamePausedMenu |", Play("GamePlayController OnPauseGameClicked"));
		Assert.False(Shown("controllerCanvas"));
		// The restart reloads Game_Play, so a new controller is found and the clock is back at
		// 00:39.
		Assert.Contains("| 00:39 |", Play("UIManager OnLevelRestartClicked"));
		Assert.NotSame(before, Game);
		Assert.StartsWith("UI_Scene | mainMenu |", Play("UIManager OnPauseGameClicked", "UIManager OnMainMenuClicked"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void CameraButtonsChooseTheCamera ()
	{
		StartLevel(1);
		for (int camera = 1; camera <= 4; camera++)
		{
			Play("GamePlayController camera0" + camera);
			Assert.Equal(camera, Game.rccCamera.GetComponent<RCCCamManager>().cameraMode);
			// Only the chosen camera's button is opaque; the other three have alpha 0.
			Assert.Equal(Enumerable.Range(1, 4).Select(b => b == camera ? 1f : 0f), Game.camButtons.Select(b => b.color.a));
		}
	}

	[Fact]
	public void ToggleSwapsThePedals ()
	{
		StartLevel(1);
		// Each toggle swaps which pedal is shown and interactable, and the toggle's sprite with
		// it.
		Play("GamePlayController toggleControl");
		Assert.True(Shown("backward") && !Shown("forward") && Game.backward.interactable);
		Assert.Same(Game.bwd, Game.togl.image.sprite);
		Play("GamePlayController toggleControl");
		Assert.True(Shown("forward") && !Shown("backward") && Game.forward.interactable);
		Assert.Same(Game.fwd, Game.togl.image.sprite);
	}

	[Fact]
	public void LevelButtonsPlayOpenLevelsAndOfferTheVideoForLockedOnes ()
	{
		Play("UIManager OnMainMenuPlayNextClicked", "UIManager OnDifficultySelectionNextClicked");
		// With no progress saved, only level 1 is open, because LevelButton.OnEnable sets only
		// level 1's key, so level 3 opens the unlock panel over the levels menu.
		Assert.StartsWith("UI_Scene | levelsMenu levelUnlockPanel |", Play("3 OnLevelButtonClicked"));
		Assert.StartsWith("UI_Scene | levelsMenu |", Play("UIManager OnLevelUnlockBackButton"));
		// Watching the video unlocks level 3 and starts it at once.
		Assert.Contains("| level 3, difficulty 1, cash 0, hero 0 | Level # 3 |", Play("3 OnLevelButtonClicked", "UIManager OnLevelUnlockVideoButton"));
		Play("UIManager OnMainMenuClicked", "UIManager OnMainMenuPlayNextClicked", "UIManager OnDifficultySelectionNextClicked");
		Assert.Contains("| level 1, difficulty 1, cash 0, hero 0 | Level # 1 |", Play("1 OnLevelButtonClicked"));
	}

	[Fact]
	public void ProgressIsKeptAcrossARestart ()
	{
		Play("UIManager OnMainMenuEarnCashClicked", "show vehiclSelectionMenu", "vehiclSelectionMenu OnNextHeroClicked", "hide vehiclSelectionMenu");
		Play("UIManager OnMainMenuPlayNextClicked", "UIManager OnDifficultySelectionD3", "UIManager OnDifficultySelectionNextClicked", "1 OnLevelButtonClicked");
		Assert.Contains("Level # 2 |", Play("enter parkingPlane", "UIManager OnLevelClearPlayNextClicked"));
		// The restart destroys every object, but PlayerPrefs lives in its file, so level,
		// difficulty, cash and hero survive.
		Program.Start();
		Assert.Equal("UI_Scene | mainMenu | level 2, difficulty 3, cash 100, hero 1", Program.Status());
		Assert.Contains("Level # 2 |", Play("UIManager OnMainMenuPlayNextClicked", "UIManager OnDifficultySelectionNextClicked", "2 OnLevelButtonClicked"));
	}
}
