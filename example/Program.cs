// The host: builds each scene's objects and plays typed commands.
using System;
using System.Linq;
using UnityEngine;

public static class Program {

	public static void Main(string[] args) {
		// With no argument the host starts in ChooseGirl.
		load(args.Length > 0 ? args[0] : "ChooseGirl");
		// Reads commands until input ends, and skips blank lines.
		for (string line; (line = Console.ReadLine()) != null;) if (line.Trim() != "") run(line);
	}

	/// <summary>
	/// LoadLevel only records the name. The one-frame wait that follows lets Frame tear down the
	/// old objects and call build. Because the camera then changes, run adds one more frame, in
	/// which the new scene's scripts wake and start.
	/// </summary>
	public static void load(string scene) {
		Application.build = build;
		Application.LoadLevel(scene);
		run("wait 0.02");
	}

	/// <summary>
	/// Plays one command and then prints the state. wait N runs N seconds of 0.02-second frames.
	/// back presses the back key. A public method name on an active script calls that method. Any
	/// other word clicks the object with that name.
	/// </summary>
	public static void run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Camera camera = Camera.main;
		int frames = 1;
		// The target is the first active behaviour whose type has a public method of that name,
		// inherited ones included. It is looked up for every command but used only when the word
		// is neither wait nor back.
		MonoBehaviour script = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(words[0]) != null);
		// For example, wait 0.5 gives 0.5 / 0.02 = 25 frames, and wait 1.5 gives 75.
		if (words[0] == "wait") frames = (int)Math.Round(float.Parse(words[1]) / 0.02f);
		else if (words[0] == "back") Input.back = true;
		else if (script != null) {
			var method = script.GetType().GetMethod(words[0]);
			// Each following word is converted, in order, to the matching parameter's type, so
			// Complete true 2 passes true and 2. Extra words are ignored; too few words throw.
			method.Invoke(script, method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType)).ToArray());
		}
		else if (!Input.Click(GameObject.Find(words[0]))) Console.WriteLine(words[0] + " can't be clicked");
		while (frames-- > 0) Application.Frame();
		// A new scene starts in the frame after it loads.
		if (Camera.main != camera) Application.Frame();
		Profile profile = MApplication.instance.profile;
		Console.WriteLine($"{Application.loadedLevelName}: level {profile.level}, levels {profile.levels}, rating {profile.rating}, pause {MApplication.instance.pause}");
		// Prints one line per active object: its sprite name, whether it is shown or hidden, its
		// text, and whether it is clickable.
		foreach (GameObject g in GameObject.scene.Where(g => g.activeInHierarchy))
			Console.WriteLine($"  {g.name} {g.GetComponent<SpriteRenderer>()?.sprite?.name} {(g.renderer == null ? "" : g.renderer.enabled ? "shown" : "hidden")} {g.GetComponent<TextMesh>()?.text} {(g.collider2D?.enabled == true ? "clickable" : "")}");
	}

	/// <summary>
	/// Objects are placed at x on the zero line. A sprite object gets a SpriteRenderer, which also
	/// serves as its renderer.
	/// </summary>
	static GameObject add(string name, bool sprite = true, GameObject parent = null, float x = 0) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, 0, 0);
		if (parent != null) g.transform.SetParent(parent.transform);
		if (sprite) g.AddComponent<SpriteRenderer>();
		return g;
	}

	/// <summary>
	/// The Collider2D is what lets Input.Click reach the MButton.
	/// </summary>
	static MButton button(string name, GameObject parent = null, float x = 0) {
		GameObject g = add(name, true, parent, x);
		g.AddComponent<Collider2D>();
		return g.AddComponent<MButton>();
	}

	/// <summary>
	/// Other names, such as Levels, build nothing and leave the scene empty.
	/// </summary>
	static void build(string scene) {
		if (!new[] { "ChooseGirl", "Game", "Menu" }.Contains(scene)) return;
		add("Camera", false).AddComponent<Camera>();
		if (scene == "ChooseGirl") {
			add("ChooseGirl", false).AddComponent<ChooseGirl>();
			add("select", true, null, -2);
			button("BackBtn");
			// char1 to char3 stand at x -2, 0 and 2.
			for (int i = 1; i <= 3; i++) button("char" + i, null, 2 * i - 4);
			button("ChooseBtn");
		}
		if (scene == "Game") {
			Game game = add("Game", false).AddComponent<Game>();
			(game.pause = add("pause")).active = false;
			// The finish popup starts inactive at x 1, so its children also count as inactive.
			GameObject popup = game.finish = add("finish", false, null, 1);
			popup.active = false;
			MFinish finish = popup.AddComponent<MFinish>();
			(finish.back = add("back", true, popup)).AddComponent<MSprite>();
			// AddComponent returns the component, so .gameObject chains back to put Renderer,
			// TextMesh and MLabel on the same label object.
			finish.label = add("label", false, popup).AddComponent<Renderer>().gameObject.AddComponent<TextMesh>().gameObject.AddComponent<MLabel>();
			finish.menuBtn = button("menuBtn", popup);
			finish.resumeBtn = button("resumeBtn", popup);
			finish.replayBtn = button("replayBtn", popup);
			finish.fillStars = new GameObject[3];
			finish.flashs = new MyCfxScrip[3];
			for (int i = 0; i < 3; i++) {
				(finish.fillStars[i] = add("fillStar" + (i + 1), true, popup)).active = false;
				// Each flash object carries a ParticleSystem that MyCfxScrip plays.
				finish.flashs[i] = add("flash" + (i + 1), false, popup).AddComponent<ParticleSystem>().gameObject.AddComponent<MyCfxScrip>();
			}
			// These sound objects are later found by name through MScene.getSound.
			foreach (string name in new[] { "win", "crash", "DownSnd", "UpSnd" }) add(name, false).AddComponent<AudioSource>().gameObject.AddComponent<MSound>();
			add("body");
			add("hair");
			string[] parts = { "hair", "crown", "dress_short", "dress_long", "shoes" };
			// Starting at 1 leaves hair without a sprite. The other four parts get their _01
			// sprite, or null when Resources has no such file.
			for (int i = 1; i < 5; i++) add(parts[i]).GetComponent<SpriteRenderer>().sprite = Resources.Load("art1/" + parts[i] + "_01") as Sprite;
			// Only the short dress is shown at first.
			GameObject.Find("dress_long").renderer.enabled = false;
			add("button_select", true, null, -2);
			// hairButton to shoesButton stand at x -4, -2, 0, 2 and 4.
			for (int i = 0; i < 5; i++) button(parts[i] + "Button", null, 2 * i - 4);
			foreach (string name in new[] { "button_left", "button_right", "ScreenshotBtn", "PauseBtn" }) button(name);
		}
		if (scene == "Menu") {
			RateScript rate = add("rate", false).AddComponent<RateScript>();
			rate.width = 5;
			rate.stars = new GameObject[5];
			// Each star is a button under rate, and each lit object is a hidden child of its star.
			for (int i = 0; i < 5; i++) add("lit" + (i + 1), true, rate.stars[i] = button("star" + (i + 1), rate.gameObject).gameObject).renderer.enabled = false;
		}
	}
}
