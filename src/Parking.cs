/*
 * Shows the des object while any collider is inside this trigger and hides it again on exit.
 */
using UnityEngine;

public class Parking : MonoBehaviour {

    public GameObject des;

	// Use this for initialization
	void Start () {
		
	}

    void OnTriggerEnter(Collider col)
    {


        des.SetActive(true);
    }

    void OnTriggerExit (Collider col)
    {
        des.SetActive(false);
    }
}
