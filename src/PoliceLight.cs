/*
 * Pulses a light forever, raising its intensity by 0.8 every 0.05 s to at least 6, then lowering
 * it to 0.5 or below.
 */
using UnityEngine;
using System.Collections;

public class PoliceLight : MonoBehaviour {

	private Light l;

	IEnumerator Start () {
		l = gameObject.GetComponent<Light> ();
		while (true) {
			while (l.intensity < 6) {
				l.intensity += 0.8f;
				yield return new WaitForSeconds (.05f);
			}
			while (l.intensity > 0.5) {
				l.intensity -= 0.8f;
				yield return new WaitForSeconds (.05f);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
