/*
 * Starts the ParticleSystem on the same object when play is called.
 */
using UnityEngine;

public class MyCfxScrip : MonoBehaviour {

	public void play () {
		GetComponent<ParticleSystem> ().Play ();
	}
}
