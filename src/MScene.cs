/*
 * Base for scene scripts. Awake calls the InitGui hook. OnUpdate, when a subclass calls it, turns
 * the back key into OnBackClick. getButton and getSound find active objects by name.
 */
using UnityEngine;

public class MScene : MonoBehaviour {

	void Awake () {
		InitGui ();
	}

	protected virtual void InitGui () {
	}

	protected virtual void OnBackClick () {
	}

	protected void OnUpdate () {
		if (Input.GetKeyDown (KeyCode.Escape)) OnBackClick ();
	}

	public MButton getButton (string name) {
		return GameObject.Find (name).GetComponent<MButton> ();
	}

	public MSound getSound (string name) {
		return GameObject.Find (name).GetComponent<MSound> ();
	}
}
