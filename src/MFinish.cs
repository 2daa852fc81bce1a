/*
 * Sets up the finish popup. Its menu, level-list and replay buttons play press and release sounds,
 * it draws on the popup sorting layer at the world origin over a half-transparent backing, and it
 * reveals the earned stars one per second.
 */
using UnityEngine;

public class MFinish : MPopup {

	public MLabel label;

	public MButton menuBtn;
	public MButton resumeBtn;
	public MButton replayBtn;

	public GameObject[] fillStars;
	public MyCfxScrip[] flashs;

	private int indexStar;

	protected override void InitGui()
	{
		base.InitGui();
		menuBtn.onDown = (a)=>getSound("DownSnd").play();
		menuBtn.onClick = (a)=>
		{
			getSound("UpSnd").play();
			Application.LoadLevel("Menu");
		};
		
		resumeBtn.onDown = (a)=>getSound("DownSnd").play();
		resumeBtn.onClick = (a)=>
		{
			getSound("UpSnd").play();
			MApplication.instance.pause = false;
			Application.LoadLevel("Levels");
		};
		
		replayBtn.onDown = (a)=>getSound("DownSnd").play();
		replayBtn.onClick = (a)=>
		{
			getSound("UpSnd").play();
			Application.LoadLevel("Game");
		};
		
		back.renderer.sortingLayerName = "popup";
		
		label.renderer.sortingLayerName = back.renderer.sortingLayerName;
		// The label uses the backing's layer and one order above it, so its text draws on top.
		label.renderer.sortingOrder = back.renderer.sortingOrder + 1;
		
		menuBtn.renderer.sortingLayerName = "popup";
		resumeBtn.renderer.sortingLayerName = "popup";
		replayBtn.renderer.sortingLayerName = "popup";


		MSprite sprite = back.GetComponent(typeof(MSprite)) as MSprite;
		sprite.scaleX = sprite.scaleY = 1;
		
		Vector3 pos = transform.position;
		pos.x = 0;
		pos.y = 0;
		transform.position = pos;
		sprite.alpha = 0.5f;
	}

	public void showStar(int count)
	{
		for(int i = 0; i < count; i++)
		{
			// Star i appears i+1 seconds in, so three stars appear at 1, 2 and 3 seconds.
			Invoke("showStar" , i+1);
		}
	}

	void showStar()
	{
		fillStars[indexStar].SetActive(true);
		flashs[indexStar].play();
		// indexStar advances on each reveal, so every delayed call fills the next entry of
		// fillStars and flashs.
		indexStar++;
	}

	void OnDestroy()
	{
		// Clears the pause flag when the popup is destroyed.
		MApplication.instance.pause = false;
	}
}
