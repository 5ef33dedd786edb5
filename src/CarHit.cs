/*
 * Counts the hits the player car may still take and mirrors them on the shared health slider. The
 * stored difficulty sets the count, and each collision spends one. Reaching zero freezes time
 * behind the game-over menu. restartLevel resumes play with half the previous maximum.
 */
using UnityEngine;

public class CarHit : MonoBehaviour
{
    public int health;
    public int maxHealth;

	// Use this for initialization
	void Start () {

		int level = UIManager.SharedInstance.CurrentDifficultyLevel;
		// Difficulty 1, 2 and 3 allow 10, 3 and 1 hits; any other value keeps the Inspector value.
		if (level == 1)
		{
			health = 10;
		}else if (level == 2)
		{
			health = 3;
		}
		else if (level == 3)
		{
			health = 1;
		}
		maxHealth = health;
        GamePlayController.SharedInstance.healthSlider.maxValue = health;
	    GamePlayController.SharedInstance.healthSlider.value = health;

        print("Car hit and assigning health bar");
    }
	private void OnCollisionEnter()
	{
		AudioManager.SharedInstance.PlayCrashSound();
        // Every collision counts, whatever the car touched.
        health--;
        if (health <= 0)
        {
            Time.timeScale = 0f;
            GamePlayController.SharedInstance.controllerCanvas.gameObject.SetActive(false);
		    UIManager.SharedInstance.ShowGameOver();
        }
        else
        {
            print("Car Collided");
	        GamePlayController.SharedInstance.healthSlider.value = health;
        }
	}

    public void restartLevel ()
    {
        // Halving rounds down, so a maximum of 10 becomes 5 and 3 becomes 1.
        maxHealth = (int)Mathf.Floor(maxHealth / 2f);
        health = maxHealth;
        GamePlayController.SharedInstance.healthSlider.maxValue = health;
        GamePlayController.SharedInstance.healthSlider.value = health;
        GamePlayController.SharedInstance.controllerCanvas.gameObject.SetActive(true);
	    UIManager.SharedInstance.gameOverMenu.SetActive(false);
	    Time.timeScale = 1f;
    }
}
