using UnityEngine;

/// <summary>
/// Holds level data fields. Start looks up the car by tag, and with curLevel unset, that tag is
/// "car0".
/// </summary>
public class Levels : MonoBehaviour {
	Vector3 source;
	Vector3 destination;
	Vector3[] pickables;
	GameObject car;
	int curLevel;
	// Use this for initialization
	void Start () {
		car = GameObject.FindGameObjectWithTag("car"+curLevel);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
