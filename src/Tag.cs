using UnityEngine;
using System.Collections;

/// <summary>
/// Carries the camera from the car just parked to the next one in the time trial.
/// </summary>
public class Tag : MonoBehaviour {

	public IEnumerator LerpToVehicle (Transform vehicle) {
		CarCameras cam = GameObject.Find ("Main Camera").GetComponent<CarCameras> ();
		Vector3 from = transform.position;
		cam.target = transform;
		// Moves over about a second of game time.
		for (float t = 0; t < 1; t += Time.deltaTime) {
			transform.position = Vector3.Lerp (from, vehicle.position, t);
			yield return null;
		}
		transform.position = vehicle.position;
		cam.target = vehicle;
		CameraDuck duck = vehicle.GetComponentInChildren<CameraDuck> ();
		duck.enabled = true;
		duck.Start ();
	}
}
