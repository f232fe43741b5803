using UnityEngine;

/// <summary>
/// A trigger above a vehicle: while something stays inside it, such as a wing overhead, the camera
/// ducks; it goes back to its height when that leaves. Only acts while enabled.
/// </summary>
public class CameraDuck : MonoBehaviour {

	private CarCameras cam;
	private float height;
	private int inside = 0;

	/// <summary>
	/// Public so that whoever gives the camera this vehicle can call it again.
	/// </summary>
	public void Start () {
		cam = GameObject.Find ("Main Camera").GetComponent<CarCameras> ();
		height = cam.height;
	}

	void OnTriggerEnter (Collider c) {
		inside++;
		if (enabled) cam.height = height / 2;
	}

	void OnTriggerExit (Collider c) {
		inside--;
		if (enabled && inside <= 0) cam.height = height;
	}
}
