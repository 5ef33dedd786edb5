/*
 * Reacts to any collider entering this cube's trigger; only a green-tagged cube advances the chain
 * through nextPickable and then hides itself.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class HitPickable : MonoBehaviour {

    public Material green;

    // Use this for initialization
    void Start () {
		
	}

    void OnTriggerEnter(Collider col)
    {
        print("Trigger called");
        if (gameObject.tag == "green")
        {
            GamePlayController.SharedInstance.nextPickable();
            this.gameObject.SetActive(false);
            print("Pickable disabled");
        }

        print("Out of trigger");
    }
}
