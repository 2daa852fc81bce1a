/*
 * A scene script with one more field, back, holding an object reference.
 */
using UnityEngine;

public class MPopup : MScene {

	public GameObject back;
}
