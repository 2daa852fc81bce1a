/*
 * Base for UI pieces: a width, plus the x and y scale of its transform, read and set directly.
 */
using UnityEngine;

public class MUIComponent : MonoBehaviour {

	// In world units at scale 1.
	public float width;

	public float scaleX {
		get { return transform.localScale.x; }
		set { transform.localScale.x = value; }
	}

	public float scaleY {
		get { return transform.localScale.y; }
		set { transform.localScale.y = value; }
	}
}
