/*
 * Loads the Airport1 prefab from Resources and keeps each new instance across scene loads.
 */
using UnityEngine;

public class PreloadManager : MonoBehaviour {

	void Start () {
		Object airport = Instantiate ((GameObject)Resources.Load ("Airport1"));
		DontDestroyOnLoad (airport);
	}
}
