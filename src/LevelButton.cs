using UnityEngine;

/// <summary>
/// A level button of the levels menu, made by UIManager.InitLevels. Its level is the number in
/// its name.
/// </summary>
public class LevelButton : MonoBehaviour {

	int Level
	{
		get
		{
			return int.Parse(gameObject.name);
		}
	}

	/// <summary>
	/// Level 1 is open under every difficulty, so that winning it unlocks level 2.
	/// </summary>
	void OnEnable ()
	{
		if (Level == 1)
		{
			PlayerPrefs.SetInt("_level_" + UIManager.SharedInstance.CurrentDifficultyLevel + "_1", 1);
		}
	}

	public void OnLevelButtonClicked ()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound();
		if (PlayerPrefs.GetInt("_level_" + UIManager.SharedInstance.CurrentDifficultyLevel + "_" + Level, 0) == 1)
		{
			UIManager.SharedInstance.CurrentSelectedLevel = Level;
			UIManager.SharedInstance.OnLevelsMenuNextClicked();
		}
		else
		{
			UIManager.SharedInstance.showLevelUnlockPanel(Level);
		}
	}
}
