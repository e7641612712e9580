/*
 * Plays the press or the lost sound on its wired AudioSource.
 */
using UnityEngine;

public class Sound : MonoBehaviour {
	public AudioSource PressAu;
	public AudioSource LostAu;

	public void PlPressAu () {
		PressAu.Play ();
	}

	public void PlLostAu () {
		LostAu.Play ();
	}
}
