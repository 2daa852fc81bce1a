/*
 * Character-select screen: each of three character buttons stores level 1, 2 or 3 in the shared
 * profile and slides the "select" marker to itself. The choose button then loads the Game scene,
 * and the back paths return to Menu.
 */
using UnityEngine;

public class ChooseGirl : MScene {

	// Use this for initialization
	protected override void InitGui () {
		base.InitGui ();
		// Sets level 1 up front so that choosing before tapping any character still starts with
		// the first one.
		MApplication.instance.profile.level = 1;

		getButton ("BackBtn").onClick = delegate(MButton a) {
			Application.LoadLevel("Menu");
		};
		getButton ("char1").onClick = delegate(MButton a) {
			MApplication.instance.profile.level = 1;
            moveSelect(getButton("char1").transform.position);
		};
		getButton ("char2").onClick = delegate(MButton a) {
			MApplication.instance.profile.level = 2;
            moveSelect(getButton("char2").transform.position);
		};
		getButton ("char3").onClick = delegate(MButton a) {
			MApplication.instance.profile.level = 3;
            moveSelect(getButton("char3").transform.position);
		};
		getButton ("ChooseBtn").onClick = delegate(MButton a) {
			Application.LoadLevel("Game");
		};
		

		if(GameObject.Find("Music")!=null) GameObject.Find("Music").transform.position = Camera.main.transform.position;
	}
	
	public void PlayClick() {
		Application.LoadLevel("Game");
	}
	
	public void SettingClick() {
		Application.LoadLevel("Settings");
	}
	
	void Update () {
		OnUpdate ();
	}

	protected override void OnBackClick() {
		base.OnBackClick ();
		Application.LoadLevel ("Menu");
	}

    void moveSelect(Vector2 newPos) {
        GameObject select = GameObject.Find("select");
        // The marker glides over 0.3 seconds. Because newPos is a Vector2, the button's z is
        // dropped and the target's z becomes 0.
        iTween.MoveTo(select, newPos, 0.3f);
    }
}
