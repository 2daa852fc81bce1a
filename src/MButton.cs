/*
 * Forwards mouse-down and click messages to the handlers set on the button; an unset handler is
 * skipped.
 */
using System;
using UnityEngine;

public class MButton : MUIComponent {

	public Action<MButton> onDown;
	public Action<MButton> onClick;

	void OnMouseDown () {
		if (onDown != null) onDown (this);
	}

	void OnMouseUpAsButton () {
		if (onClick != null) onClick (this);
	}
}
