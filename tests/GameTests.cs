/*
 * Drives the host through scenes and commands and checks sprites, visibility, sounds, stored
 * PlayerPrefs values and the loaded level name. The profile, PlayerPrefs and the scene list are
 * static and carry over from test to test, so each test first sets the profile values it needs and
 * calls Program.load. The helpers use GameObject.Find, which gives null for inactive objects, so a
 * null check stands for an object that has been switched off.
 */
using System.IO;
using UnityEngine;
using Xunit;

// One test a job, through the scenes that the host builds and its commands.
public class GameTests {
	static Profile profile = MApplication.instance.profile;

	static void run(params string[] commands) { foreach (string c in commands) Program.run(c); }
	static GameObject find(string name) => GameObject.Find(name);
	/// <summary>
	/// sprite, shown, label and plays throw when the object is missing or inactive.
	/// </summary>
	static string sprite(string name) => find(name).GetComponent<SpriteRenderer>().sprite.name;
	static bool shown(string name) => find(name).renderer.enabled;
	static string label() => find("label").GetComponent<TextMesh>().text;
	static int plays(string name) => find(name).GetComponent<AudioSource>().plays;

	[Fact]
	public void ChooseAGirl() {
		profile.level = 3;
		Program.load("ChooseGirl");
		// Loading ChooseGirl is expected to reset the level to 1.
		Assert.Equal(1, profile.level);
		// char2 stands at x 2 × 2 − 4 = 0, and the 25 frames are expected to slide select there.
		run("char2", "wait 0.5");
		Assert.Equal(2, profile.level);
		Assert.Equal(0, find("select").transform.position.x, 3);
		run("ChooseBtn");
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void LeaveTheGirlChoice() {
		foreach (string command in new[] { "BackBtn", "back" }) {
			Program.load("ChooseGirl");
			run(command);
			Assert.Equal("Menu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void StartDressing() {
		profile.level = 3;
		Program.load("Game");
		Assert.Equal("body_3 hair1_3", sprite("body") + " " + sprite("hair"));
	}

	[Fact]
	public void DressUp() {
		profile.level = 2;
		Program.load("Game");
		// At level 2 the next hair is hair2_2. Choosing crownButton is expected to move
		// button_select to its x, 2 × 1 − 4 = −2.
		run("hairButton", "button_right", "crownButton", "wait 0.5");
		Assert.Equal("hair2_2", sprite("hair"));
		Assert.Equal(-2, find("button_select").transform.position.x, 3);
		// Right steps through the crown variants and wraps from 03 to 01; left wraps back from 01
		// to 03.
		foreach (string variant in new[] { "02", "03", "01" }) {
			run("button_right");
			Assert.Equal("crown_" + variant, sprite("crown"));
		}
		run("button_left");
		Assert.Equal("crown_03", sprite("crown"));
		// Stepping from either dress swaps which dress is shown.
		run("dress_longButton", "button_right");
		Assert.True(shown("dress_long") && !shown("dress_short"));
		run("dress_shortButton", "button_left");
		Assert.True(shown("dress_short") && !shown("dress_long"));
	}

	[Fact]
	public void Screenshot() {
		Program.load("Game");
		// Old shots are removed first so that Assert.Single sees only the new one.
		foreach (string file in Directory.GetFiles(".", "Screenshot_*")) File.Delete(file);
		run("ScreenshotBtn");
		string shot = Assert.Single(Directory.GetFiles(".", "Screenshot_*"));
		Assert.Matches(@"Screenshot_\d+\.\d+\.\d+\.png$", shot);
		// Only the dressed parts are expected in the shot, so the buttons must be hidden while it
		// is taken and shown again shortly after.
		Assert.Equal(new[] { "body", "hair", "crown", "dress_short", "shoes" }, File.ReadAllLines(shot));
		run("wait 0.05");
		Assert.True(shown("PauseBtn") && shown("button_select"));
	}

	[Fact]
	public void Pause() {
		Program.load("Game");
		run("PauseBtn");
		Assert.True(MApplication.instance.pause && find("pause") != null && !find("PauseBtn").collider2D.enabled);
		run("back");
		Assert.False(MApplication.instance.pause || find("pause") != null);
		// After a resume, a second back is expected to pause again.
		run("PauseBtn", "back", "back");
		Assert.True(MApplication.instance.pause);
		// Complete true 1 calls an active script's public Complete method with true and 1.
		run("Complete true 1", "back");
		Assert.Equal("Levels", Application.loadedLevelName);
	}

	[Fact]
	public void LeaveTheGame() {
		// NotSame shows that each exit rebuilds the scene, even a retry back into Game.
		foreach (var (command, level) in new[] { ("RetryClick", "Game"), ("MenuClick", "Menu"), ("NextClick", "Menu") }) {
			Program.load("Game");
			GameObject body = find("body");
			run(command);
			Assert.Equal(level, Application.loadedLevelName);
			Assert.NotSame(body, find("body"));
		}
	}

	[Fact]
	public void FinishALevel() {
		profile.level = 2;
		Program.load("Game");
		run("Complete true 2", "wait 1.5");
		// After 75 frames one star is filled and its flash has played; the second star fills
		// within the next second.
		Assert.Equal("Well done!", label());
		Assert.True(find("fillStar1") != null && find("fillStar2") == null);
		Assert.Equal(1, find("flash1").GetComponent<ParticleSystem>().plays);
		run("wait 1");
		Assert.NotNull(find("fillStar2"));
		// Finishing level 2 with two stars is expected to store stars2 and raise levels to 3.
		Assert.Equal((1, 2, 3), (plays("win"), PlayerPrefs.GetInt("stars2"), profile.levels));
		profile.levels = 7;
		Program.load("Game");
		// A failed level plays crash and leaves levels at 7, and a later win does not lower it.
		run("Complete false 0");
		Assert.Equal(("Try again!", 1, 7), (label(), plays("crash"), profile.levels));
		run("Complete true 0");
		Assert.Equal(7, profile.levels);
	}

	[Fact]
	public void FinishPopup() {
		// Each popup button is checked in a fresh load, after pausing and then finishing.
		foreach (var (button, level) in new[] { ("menuBtn", "Menu"), ("resumeBtn", "Levels"), ("replayBtn", "Game") }) {
			Program.load("Game");
			run("PauseBtn", "Complete true 0");
			// The popup is expected to have slid from x 1 to 0, with its back at half alpha and
			// its parts in the popup sorting layer.
			Assert.Equal(0, find("finish").transform.position.x);
			Assert.Equal(0.5f, find("back").GetComponent<SpriteRenderer>().color.a);
			Assert.Equal("popup popup", find("label").renderer.sortingLayerName + " " + find(button).renderer.sortingLayerName);
			AudioSource down = find("DownSnd").GetComponent<AudioSource>(), up = find("UpSnd").GetComponent<AudioSource>();
			run(button);
			Assert.Equal(level, Application.loadedLevelName);
			// The sounds are fetched in the fresh scene, so each count starts at 0; pressing is
			// expected to play each once and clear pause.
			Assert.Equal((1, 1, false), (down.plays, up.plays, MApplication.instance.pause));
		}
	}

	[Fact]
	public void RateTheApp() {
		profile.rating = 2;
		Program.load("Menu");
		Assert.Equal(0.7875f, find("rate").transform.localScale.x, 4);
		run("wait 0.1");
		// A rating of 2 is expected to light the stars only up to lit2 and leave star2
		// unclickable.
		Assert.True(shown("lit2") && !shown("lit3") && !find("star2").collider2D.enabled);
		run("star4");
		// Clicking star4 is expected to store rating 4 and light lit4.
		Assert.True(profile.rating == 4 && shown("lit4"));
		run("star5");
		Assert.Equal(5, profile.rating);
		// A five-star rating is expected to open the address stored in Resources/AppURL.txt,
		// compared against the raw file text.
		Assert.Equal(File.ReadAllText("Resources/AppURL.txt"), Application.openedURL);
	}
}
