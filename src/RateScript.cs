/*
 * Star rating widget. It shrinks itself to fit the view, and it lets the player pick one to five
 * stars, saving the choice in the profile and redrawing.
 */
using UnityEngine;

public class RateScript : MUIComponent {

	public GameObject[] stars;

	void Start () {
		// Scales down to 70% of the view width when it is wider. For example, width 10 in a view
		// 10 wide scales by 7/10 = 0.7.
		if(width > MApplication.instance.worldViewArea.width * 0.7f)
		{
			scaleX = scaleY = MApplication.instance.worldViewArea.width * 0.7f / width;
		}
		Invoke("init",0.1f);
	}

	void init()
	{
		if(MApplication.instance.profile.rating > 0)
		{
			// Stars up to the saved rating are shown filled and stop taking clicks.
			for(int i=0;i<MApplication.instance.profile.rating;i++)
			{
				stars[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				stars[i].GetComponent<MButton>().collider2D.enabled = false;
			}
		}

		stars[0].GetComponent<MButton>().onClick = (MButton a) => {
			MApplication.instance.profile.rating = 1;
			// Running init again redraws the filled stars for the new rating.
			init();
		};
		stars[1].GetComponent<MButton>().onClick = (MButton a) => {
			MApplication.instance.profile.rating = 2;
			init();
		};
		stars[2].GetComponent<MButton>().onClick = (MButton a) => {
			MApplication.instance.profile.rating = 3;
			init();
		};
		stars[3].GetComponent<MButton>().onClick = (MButton a) => {
			MApplication.instance.profile.rating = 4;
			init();
		};
		stars[4].GetComponent<MButton>().onClick = (MButton a) => {
			MApplication.instance.profile.rating = 5;
			init();

			// open application
			TextAsset url = Resources.Load("AppURL") as TextAsset;
			// Only the five-star choice then opens the address read from the AppURL text resource.
			Application.OpenURL(url.text);
		};
	}

	void Update () {

	}
}
