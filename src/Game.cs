/*
 * Runs the dress-up screen. Side buttons choose which body part is being edited and slide the
 * selector onto that button, and the left and right arrows cycle that part through variants 1 to 3
 * and swap its sprite. The string in curBody names both the scene object and the int field holding
 * that part's variant, and changePart reads and writes that field by reflection. The pause, finish
 * and back handling move the scene between playing, paused and finished, and the screenshot button
 * hides the interface while it captures.
 */
using UnityEngine;

public class Game : MScene {

	public GameObject pause;

	public GameObject finish;

	/// <summary>
	/// Must equal both a scene object name and one of the public int fields below, because
	/// changePart looks up each one by this string.
	/// </summary>
	private string curBody = "crown";

	/// <summary>
	/// Current variant of each part, kept between 1 and 3 by changePart. These must stay public
	/// fields so the lookup by name finds them.
	/// </summary>
	public int hair  = 1;
	public int crown = 1;
	public int dress_short  = 1;
	public int shoes  = 1;
	public int dress_long = 1;

	protected override void InitGui()
	{
		base.InitGui();
	}

	void Start () {
		HidePause();

		getButton("ScreenshotBtn").onClick = (MButton a) => {
			takeScreenshot();
		};

		getButton("PauseBtn").onClick = (MButton a) => {
			ShowPause();
		};

		getButton("hairButton").onClick = (MButton a) => {
			curBody = "hair";
			moveSelect(getButton("hairButton").transform.position);
		};
		getButton("crownButton").onClick = (MButton a) => {
			curBody = "crown";
			moveSelect(getButton("crownButton").transform.position);
		};
		getButton("dress_shortButton").onClick = (MButton a) => {
			curBody = "dress_short";
			moveSelect(getButton("dress_shortButton").transform.position);
		};
		getButton("dress_longButton").onClick = (MButton a) => {
			curBody = "dress_long";
			moveSelect(getButton("dress_longButton").transform.position);
		};
		getButton("shoesButton").onClick = (MButton a) => {
			curBody = "shoes";
			moveSelect(getButton("shoesButton").transform.position);
		};

		getButton("button_left").onClick = (MButton a) => {
			changePart("left");
		};
		getButton("button_right").onClick = (MButton a) => {
			changePart("right");
		};

		// Body and first hair sprites depend on the profile's level. For example, level 2 loads
		// "art1/body_2" and "art1/hair1_2".
		GameObject.Find("body").GetComponent<SpriteRenderer>().sprite = Resources.Load("art1/body_" + MApplication.instance.profile.level, typeof(Sprite)) as Sprite;
		GameObject.Find("hair").GetComponent<SpriteRenderer>().sprite = Resources.Load("art1/hair" + 1 + "_" + MApplication.instance.profile.level, typeof(Sprite)) as Sprite;
	}
	
	public void ShowPause()
	{
		// Turning off the pause button's collider keeps it from being pressed while the popup is
		// open.
		getButton("PauseBtn").collider2D.enabled = false;
		MApplication.instance.pause = true;
		pause.active = true;
	}

	public void HidePause()
	{
		getButton("PauseBtn").collider2D.enabled = true;
		MApplication.instance.pause = false;
		pause.active = false;
	}
	
	public  void RetryClick()
	{
		Application.LoadLevel("Game");
	}

	public void MenuClick()
	{
		Application.LoadLevel("Menu");
	}
	
	public void NextClick()
	{
		Application.LoadLevel("Menu");
	}

	private void ShowFinish(string text)
	{
		getButton("PauseBtn").collider2D.enabled = false;
		finish.active = true;
		finish.GetComponentInChildren<MFinish>().label.text = text;

	}
	
	public void Complete(bool complete, int stars)
	{
		ShowFinish(Localization.getText(complete ? "win" : "lose"));

		finish.GetComponent<MFinish>().showStar(stars);
		if(complete)
		{
			getSound("win").play();
			MApplication.instance.profile.setStars(MApplication.instance.currentLevel, stars);
			// Unlocks the next level without lowering progress. Finishing level 2 with levels at 5
			// keeps 5, and with levels at 2 it becomes 3.
			MApplication.instance.profile.levels = System.Math.Max(MApplication.instance.profile.levels, MApplication.instance.currentLevel + 1);
			
		}
		else
		{
			getSound("crash").play();
		}
	}
	
	void FixedUpdate () {
		OnUpdate();
	}

	protected override void OnBackClick ()
	{
		base.OnBackClick ();
		// Back leaves the finish screen for the level list, and otherwise toggles pause.
		if(finish.active)
		{
			Application.LoadLevel("Levels");
		}
		else if(MApplication.instance.pause)
		{
			HidePause();
		}
		else
		{
			ShowPause();
		}
	}

	private void moveSelect(Vector2 newPos){
		GameObject select = GameObject.Find("button_select");
		iTween.MoveTo(select, newPos, 0.3f);
	}

	private void changePart(string direction){
		GameObject go = GameObject.Find(curBody);
		// Reads the selected part's variant from the public field whose name equals curBody.
		int curVal = (int) GetType().GetField(curBody).GetValue (this);

		if(direction.Equals("left")){
			curVal--;
		}
		if(direction.Equals("right")){
			curVal++;
		}
		// Wraps the variant around. Left from 1 gives 0, which becomes 3, and right from 3 gives
		// 4, which becomes 1.
		if(curVal == 0){
			curVal = 3;
		}
		if (curVal == 4){
			curVal = 1;
		}

		// Hair variants are drawn per level, so hair 2 on level 3 loads "art1/hair2_3". Other
		// parts use a zero-padded name such as "art1/crown_02".
		if(curBody.Equals("hair")){
			go.GetComponent<SpriteRenderer>().sprite = Resources.Load("art1/" + curBody + curVal + "_" + MApplication.instance.profile.level, typeof(Sprite)) as Sprite;
		}else{
			go.GetComponent<SpriteRenderer>().sprite = Resources.Load("art1/"+curBody+"_0"+curVal, typeof(Sprite)) as Sprite;
		}

		// Only one dress renders at a time, so choosing either length hides the other.
		if(curBody.Equals("dress_short")){
			GameObject.Find("dress_long").renderer.enabled = false;
			GameObject.Find("dress_short").renderer.enabled = true;
		}
		if(curBody.Equals("dress_long")){
			GameObject.Find("dress_long").renderer.enabled = true;
			GameObject.Find("dress_short").renderer.enabled = false;
		}
		// Stored after the sprite swap so the next arrow press starts from this variant.
		GetType().GetField(curBody).SetValue (this, curVal);
	}

	private void takeScreenshot(){
		MButton[] buttons = FindObjectsOfType<MButton>();
		// Buttons and the selector are hidden so they are left out of the captured image.
		foreach (MUIComponent button in buttons){
			button.renderer.enabled = false;
		}
		GameObject.Find("button_select").renderer.enabled = false;

		Application.CaptureScreenshot("Screenshot_"+System.DateTime.Now.Hour+"."+System.DateTime.Now.Minute+"."+System.DateTime.Now.Second+".png");

		// The buttons return 0.05 seconds later through a call by name, so showButtons must keep
		// that name.
		Invoke("showButtons",0.05f);
	}

	private void showButtons(){
		MButton[] buttons = FindObjectsOfType<MButton>();
		foreach (MUIComponent button in buttons){
			button.renderer.enabled = true;
		}
		GameObject.Find("button_select").renderer.enabled = true;
	}
}
