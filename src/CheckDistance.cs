/*
 * Declares the level won as soon as any collider enters this object's trigger, through
 * GamePlayController.gameWin.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckDistance : MonoBehaviour {
    private GameObject player;
    public Slider slider;
    private float dist;
    private Vector2 v1;
    private Vector2 v2;

    void Start () {
  }



	void OnTriggerEnter()
	{
		GamePlayController.SharedInstance.gameWin();
	}
}
