using UnityEngine;
using System.Collections;

/// <summary>
/// A Really hacky way of keeping the star display alive between scenes
/// </summary>
public class StarDisplayKeeper : MonoBehaviour {

	public Animator starPull;
	private int levelsLoaded;
	private bool ingame;
	
	void Start () {
		if (GameObject.Find ("Level End UI")) {
			ingame = true;	
		}
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// Survives only the first load, and only when not started in game and the new level index is
	/// above 41.
	/// </summary>
	void OnLevelWasLoaded () {
		if (levelsLoaded >= 1 || Application.loadedLevel <= 41 || ingame) {
			//Destroy the star display
			starPull.Play ("StarDisplayOut");
			StartCoroutine (PushOut ());
		}
		levelsLoaded++;
	}

	public IEnumerator PushOut(){
		// Gives StarDisplayOut 0.4s to play before the object goes.
		yield return new WaitForSeconds(0.4f);
		Destroy(gameObject);
	}
}
