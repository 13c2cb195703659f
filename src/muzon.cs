/*
 * Sets this object's AudioSource volume to 0.2 in scenes 0 and 1 and to zero in any other scene.
 */
using UnityEngine;

public class muzon : MonoBehaviour {
	AudioSource audio;
	// Use this for initialization
	void Start () {
		// FixedUpdate uses this reference, so the object needs an AudioSource.
		audio = GetComponent<AudioSource> (); 


	}
	void FixedUpdate () {
		
		// Checked every physics step, so the volume follows later scene loads.
		if (Application.loadedLevel == 0 || Application.loadedLevel == 1) {
			audio.volume = 0.2f;
		} else {
			audio.volume = 0f;
		}
			
	
	}
}
