using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh from an empty PlayerPrefs file and plays it as the player
/// does: the start's own input lines, each followed by a frame.
/// </summary>
public abstract class PlayTest {
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "parking-tests-prefs.txt");
	readonly StringWriter output = new StringWriter();

	protected PlayTest ()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		File.Delete(prefs);
		Console.SetOut(output);
		Program.Start();
	}

	protected static UIManager UI { get { return UIManager.SharedInstance; } }

	protected static GamePlayController Game { get { return GamePlayController.SharedInstance; } }

	/// <summary>Plays the lines and returns the status line after the last.</summary>
	protected static string Play (params string[] lines)
	{
		foreach (string line in lines)
		{
			Assert.Null(Program.Play(line));
		}
		return Program.Status();
	}

	/// <summary>From the main menu: chooses the difficulty and plays the selected level.</summary>
	protected static string StartLevel (int difficulty)
	{
		return Play("UIManager OnMainMenuPlayNextClicked", "UIManager OnDifficultySelectionD" + difficulty, "UIManager OnDifficultySelectionNextClicked", "UIManager OnLevelsMenuNextClicked");
	}

	/// <summary>What was printed since the last call.</summary>
	protected string Printed ()
	{
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	protected static bool Shown (string name)
	{
		return GameObject.Find(name) != null;
	}
}
