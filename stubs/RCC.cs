// Stand-ins for the third-party car-physics and camera asset: the state the scripts set, no physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public bool canControl;
	public bool engineRunning;

	/// <summary>Starts the engine when it is off, stops it when it runs.</summary>
	public void KillOrStartEngine ()
	{
		engineRunning = !engineRunning;
	}
}

public class RCCCamManager : MonoBehaviour {
	public int cameraMode;

	public void ChangeCamera (int mode)
	{
		cameraMode = mode;
	}
}

public class RCCCarCamera : MonoBehaviour {
	/// <summary>The car the camera follows.</summary>
	public Transform playerCar;
}
