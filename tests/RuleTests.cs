/*
 * Each test starts from the fresh program and empty PlayerPrefs that PlayTest sets up, drives it
 * with input lines, then checks the status line, UI text or stored PlayerPrefs values.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests : PlayTest {

	[Theory]
	[InlineData(1, 10, "10 hits")]
	[InlineData(2, 3, "3 hits")]
	[InlineData(3, 1, "one hit")]
	public void EachDifficultyGivesItsHits (int difficulty, int hits, string text)
	{
		// The status ends with "health h/h", so the chosen difficulty sets both current and full
		// health.
		Assert.EndsWith("health " + hits + "/" + hits, StartLevel(difficulty));
		Assert.Contains(text, UI.diffText.text);
	}

	[Fact]
	public void WinUnlocksTheNextLevelOnlyFromAnUnlockedOne ()
	{
		UI.CurrentSelectedLevel = 5;
		StartLevel(1);
		Play("enter parkingPlane");
		// Level 6 stays locked because level 5's own key was never set.
		Assert.Equal(0, PlayerPrefs.GetInt("_level_1_6"));
		PlayerPrefs.SetInt("_level_1_5", 1);
		// The restart replays level 5, now unlocked, so this win unlocks 6.
		Play("UIManager OnLevelRestartClicked", "enter parkingPlane");
		Assert.Equal(1, PlayerPrefs.GetInt("_level_1_6"));
	}

	[Theory]
	[InlineData(5, false, 5)]
	[InlineData(5, true, 6)]
	[InlineData(20, true, 0)]
	public void PlayNextGoesOnOnlyToAnUnlockedLevelAndPast20AtRandom (int level, bool nextUnlocked, int expected)
	{
		UI.CurrentSelectedLevel = level;
		if (nextUnlocked)
		{
			PlayerPrefs.SetInt("_level_1_" + (level + 1), 1);
		}
		StartLevel(1);
		string status = Play("enter parkingPlane", "UIManager OnLevelClearPlayNextClicked");
		Assert.Contains("Level # " + UI.CurrentSelectedLevel + " |", status);
		// An expected value of 0 marks the past-20 case, where only the range 1 to 20 can be
		// checked.
		if (expected == 0)
		{
			Assert.InRange(UI.CurrentSelectedLevel, 1, 20);
		}
		else
		{
			Assert.Equal(expected, UI.CurrentSelectedLevel);
		}
	}

	[Fact]
	public void ReviveAboveLevel9RevivesTheCarInPlay ()
	{
		Play("UIManager OnMainMenuPlayNextClicked", "UIManager OnDifficultySelectionD2", "UIManager OnDifficultySelectionNextClicked");
		Assert.Contains("Level # 12 |", Play("12 OnLevelButtonClicked", "UIManager OnLevelUnlockVideoButton"));
		Transform car = Game.rccCamera.GetComponent<RCCCarCamera>().playerCar;
		Assert.Contains(car.gameObject.name, new[] { "car2", "car3", "car4", "car5", "car6", "car7", "car8", "car9" });
		// Level 12 sits at index 11, and the car is placed at its first child.
		Assert.Equal(Game._levels[11].transform.GetChild(0).position, car.position);
		Assert.Contains("| gameOverMenu |", Play("crash", "crash", "crash"));
		Assert.Equal("Game_Play |  | level 12, difficulty 2, cash 0, hero 0 | Level # 12 | 00:29 | health 1/1", Play("UIManager OnHealthOutResumeButton"));
	}

	[Fact]
	public void TimeOfTenMinutesOrMoreShowsAsMinutesAndSeconds ()
	{
		StartLevel(1);
		Game.currentTime = 755.5f;
		// The timer counts down: 755.5 - 1 = 754.5 s, which shows as 12:34.
		Assert.Contains("| 12:34 |", Play("wait 1"));
	}
}
