/*
 * One shared instance holds the profile and the pause flag. The world view width is the main
 * camera's visible width, 2 × size × aspect.
 */
using UnityEngine;

public class MApplication {

	public static readonly MApplication instance = new MApplication ();

	public Profile profile = new Profile ();

	public bool pause;

	// The girl picked in ChooseGirl.
	public int currentLevel {
		get { return profile.level; }
	}

	public Rect worldViewArea {
		get { return new Rect { width = 2 * Camera.main.orthographicSize * Camera.main.aspect }; }
	}
}
