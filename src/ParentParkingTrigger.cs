/*
 * Holds four public flags, hidden from the Inspector, that Start resets to false.
 */
using UnityEngine;

public class ParentParkingTrigger : MonoBehaviour {
    [HideInInspector]
    public bool trigger01, trigger02, trigger03, trigger04;
     
	// Use this for initialization
	void Start () {
        trigger01 = trigger02 = trigger03 = trigger04 = false;
    }
}
