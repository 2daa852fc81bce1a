/*
 * Plays the AudioSource on its object when play is called.
 */
using UnityEngine;

public class MSound : MonoBehaviour {

	public void play () {
		audio.Play ();
	}
}
