/*
 * Each test starts a fresh world with Host.Start on its own prefs file, sends Console output to a
 * StringWriter and feeds typed commands through Host.Command. Assertions read one of three things:
 * the last printed frame, the prefs file, or the whole output for printed side effects such as
 * OpenURL, SendMessage and interstitial lines. Utility.instance and Utility.interstitial are
 * static, so they are read directly between commands.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One class, so that the tests run one after another on the engine's single world.
public class GameTests {
	/// <summary>
	/// A second is the least wait that reaches the level: after 0.8 s the menu still shows, and
	/// after 1.0 s Level 1 does.
	/// </summary>
	static readonly string[] toLevel1 = { "click Play", "click 1", "wait 1" };
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own new temp file.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();
	StringWriter output;

	// A fresh start, as a new process, on its own saved ints; then the typed commands.
	string Run(string saved, params string[] commands) {
		File.WriteAllText(prefs, saved);
		// The field is static and Engine.Reset does not touch it, so without this an ad from an
		// earlier test would carry over.
		Utility.interstitial = null;
		output = new StringWriter();
		Console.SetOut(output);
		Host.Start(prefs);
		return Then(commands);
	}

	// Runs more commands and returns the last frame printed.
	string Then(params string[] commands) {
		foreach (string c in commands) {
			Host.Command(c);
		}
		string o = output.ToString();
		// Print starts each frame with "-- SCENE", so this cuts the output to the last frame; once
		// Application.quit is set, Print writes nothing and the earlier frame comes back.
		return o.Substring(o.LastIndexOf("-- "));
	}

	/// <summary>
	/// Escaping makes "(" and "." match literally; overlapping matches count once.
	/// </summary>
	static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	[Fact]
	public void TitleScreenShowsItsButtonsAndTakesAPendingStore() {
		string frame = Run("");
		foreach (string b in new[] { "Credits", "Store", "Play", "Quit", "More Games", "Free Game" }) {
			Assert.Contains("button \""+b+"\"", frame);
		}
		Assert.Contains("texture Logo", frame);
		Assert.Contains("following Title View", frame);

		Utility.instance.loadStore = true;
		Assert.Contains("Ball Skin Store", Then("click Play", "click Main Menu", "wait 0.1"));
		Assert.False(Utility.instance.loadStore);
	}

	[Fact]
	public void CreditsOpenTheLinksAndHideThePromo() {
		string frame = Run("", "click Credits");
		Assert.Contains("Music by:", frame);
		Assert.DoesNotContain("Promo", frame);
		// Both points have x 640, the centre of the 1280 px screen; each click that lands writes
		// an OpenURL line.
		Then("click 640 252", "click 640 432");
		Assert.Contains("OpenURL http://incompetech.com", output.ToString());
		Assert.Contains("OpenURL http://creativecommons.org/licenses/by/3.0/", output.ToString());
		frame = Then("click Back");
		Assert.Contains("button \"Credits\"", frame);
		Assert.Contains("Promo", frame);
	}

	[Fact]
	public void StoreUnlocksAndSelectsASkin() {
		// 1072 408 steps to the next skin, and 640 612 falls inside the button at (512, 576, 256,
		// 72). The Beach Ball unlock takes 120 to 70 credits.
		string frame = Run("Credits=120", "click Store", "click 1072 408", "click 640 612");
		Assert.Contains("Credits: 70", frame);
		Assert.Contains("Credits=70", File.ReadAllText(prefs));
		Assert.Contains("SelectionObject1=1", File.ReadAllText(prefs));

		frame = Then("click Select");
		Assert.Contains("button \"Selected\" (512, 576, 256, 72) disabled", frame);
		Assert.Equal("Beach Ball(Clone)", Utility.instance.selectedObject.name);
		Assert.Null(GameObject.Find("Beach Ball(Clone)"));

		Assert.Contains("button \"Credits\"", Then("click Main Menu"));
		Assert.Contains("Levels 1 - 10", Then("click Store", "click Play"));
	}

	[Fact]
	public void LevelSelectionOpensALevelAfterASecond() {
		string frame = Run("", "click Play", "click 1", "wait 0.8");
		Assert.Contains("-- Menu", frame);
		Assert.Contains("-- Level 1", Then("wait 0.2"));
	}

	[Fact]
	public void LevelSelectionLocksPagesAndWraps() {
		string frame = Run("level=3", "click Play");
		// The "\n" after the rectangle proves there is no " disabled" suffix: with level=3 saved,
		// button 4 is open and button 5 is locked.
		Assert.Contains("button \"4\" (784, 72, 128, 128)\n", frame);
		Assert.Contains("button \"5\" (364, 216, 128, 128) disabled", frame);

		// Two pages on go from 1 - 10 to 11 - 20 to 21 - 25; a third wraps back to 1 - 10.
		frame = Then("click RightButton", "click RightButton");
		Assert.Contains("Levels 21 - 25", frame);
		Assert.Contains("button \"25\"", frame);
		Assert.DoesNotContain("button \"26\"", frame);
		Assert.Contains("Levels 1 - 10", Then("click RightButton"));
		Assert.Contains("Levels 21 - 25", Then("click LeftButton"));

		Assert.Contains("Ball Skin Store", Then("click Store"));
		Assert.Contains("button \"Credits\"", Then("click Play", "click Main Menu"));
	}

	[Fact]
	public void StoreDisablesAnUnaffordableUnlockAndArrowsWrap() {
		string frame = Run("Credits=60", "click Store", "click 1072 408");
		Assert.Contains("Unlock: 50", frame);
		// 60 credits cover the 50 unlock, so the blank-caption button is enabled; the Eight Ball
		// at 100 is not, and clicking it leaves the credits at 60.
		Assert.Contains("button \"\" (512, 576, 256, 72)\n", frame);

		frame = Then("click 1072 408", "click 640 612");
		Assert.Contains("Eight Ball", frame);
		Assert.Contains("button \"\" (512, 576, 256, 72) disabled", frame);
		Assert.Contains("Credits: 60", frame);

		Assert.Contains("Classic", Then("click 1072 408"));
		Assert.Contains("Eight Ball", Then("click 176 408"));
	}

	[Fact]
	public void InGameOverlayReloadsWithAnInterstitial() {
		string frame = Run("", toLevel1);
		Assert.Contains("Shots left: 0", frame);
		Assert.DoesNotContain("Promo", frame);
		Assert.Contains("Promo", Then("click More Games"));

		Then("click 1152 46", "wait 2.5");
		Assert.Contains("Interstitial ca-app-pub-0000000000000000/0000000000 shown", output.ToString());
		// The level is loaded twice, once on arrival and once on reload after the ad.
		Assert.Equal(2, Count(output.ToString(), "Level Loaded"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MuteTogglesTheMusicVolumeAndIcon() {
		// Start sets the music volume to 0.4; this click mutes it, and a second click puts it
		// back.
		Run("", "click 1238 42");
		AudioSource music = Utility.instance.GetComponent<AudioSource>();
		Assert.Equal(0, music.volume);
		Assert.Contains("texture NoSound", Then());

		Assert.Contains("texture Sound", Then("click 1238 42"));
		Assert.Equal(0.4f, music.volume);
	}

	[Fact]
	public void EscapeReturnsToTheMenuThenQuits() {
		Run("", toLevel1);
		Assert.Contains("-- Menu", Then("key Escape"));
		Assert.False(Application.quit);
		// From the menu, Escape quits instead of loading a scene.
		Then("key Escape");
		Assert.True(Application.quit);
	}

	[Fact]
	public void LoadingOverlayTakesEveryClickUntilTheSceneArrives() {
		// While the full-screen Loading texture is drawn in front, clicks on the buttons behind it
		// do nothing, so the page stays at 1 - 10.
		string frame = Run("", "click Play", "click 1", "click Main Menu", "click RightButton");
		Assert.Contains("texture Loading (0, 0, 1280, 720)", frame);
		Assert.Contains("Levels 1 - 10", frame);

		frame = Then("wait 1");
		Assert.DoesNotContain("Loading", frame);
		Assert.Contains("button \"More Games\" (10, 10, 256, 72)\n", frame);
	}

	[Fact]
	public void CameraSnapsToTheFirstViewThenEasesAndIgnoresABadIndex() {
		Run("");
		Transform camera = Camera.main.transform;
		Assert.InRange(camera.position.y, 4.5f, 5);

		Then("click Store", "wait 3");
		SmoothFollow follow = Camera.main.GetComponent<SmoothFollow>();
		Assert.Equal("Store View", follow.target.gameObject.name);
		Assert.InRange(camera.position.x, 7.95f, 8.05f);
		Assert.InRange(camera.position.y, 0.45f, 0.55f);

		// There are only two targets, so 2 and -1 both fall outside them and leave the target and
		// distance as they were.
		follow.SetTarget(2, 5, 5);
		follow.SetTarget(-1, 5, 5);
		Assert.Equal("Store View", follow.target.gameObject.name);
		Assert.Equal(1, follow.distance);
	}

	[Fact]
	public void TapOnTheJoystickSendsClickOncePerTouch() {
		Run("", toLevel1);
		Then("touch 100 100");
		Assert.Equal(1, Count(output.ToString(), "SendMessage Click has no receiver!"));
		// Command ends a held touch before the next one, so a new touch at the same point taps
		// again. 600 100 lies outside the 0-256 zone and adds nothing.
		Then("touch 100 100", "touch 600 100");
		Assert.Equal(2, Count(output.ToString(), "SendMessage Click has no receiver!"));
	}

	[Fact]
	public void UpDownReadsTouchesUnlessPaused() {
		Run("", toLevel1);
		UpDown upDown = UnityEngine.Object.FindObjectOfType<UpDown>();
		// Touch y counts from the bottom; x 1100 lies in the UpDown band 1088-1216, high y gives 1
		// and low y gives -1.
		Then("touch 1100 300");
		Assert.Equal(1, upDown.input);
		Then("touch 1100 50");
		Assert.Equal(-1, upDown.input);
		// The wait first ends the held touch, so input falls back to 0.
		Then("wait 0.1");
		Assert.Equal(0, upDown.input);

		// The next Run resets timeScale to 1, so the pause does not leak into later tests.
		Time.timeScale = 0;
		Then("touch 1100 300");
		Assert.Equal(0, upDown.input);
	}

	[Fact]
	public void InterstitialsAreRequestedShownOnlyWhenLoadedAndDropped() {
		Run("");
		Assert.True(Utility.interstitial.IsLoaded());

		Utility.instance.LoadLevelString("Level 2");
		Then("wait 0.2");
		// At 0.2 s no ad is shown yet; by 0.4 s it has shown once and is used up, and a new one is
		// requested after the level arrives.
		Assert.DoesNotContain("shown", output.ToString());
		Then("wait 0.2");
		Assert.Equal(1, Count(output.ToString(), "shown"));
		Assert.False(Utility.interstitial.IsLoaded());
		Assert.Contains("-- Level 2", Then("wait 2"));
		Assert.True(Utility.interstitial.IsLoaded());

		Utility.instance.DestroyInterstitial();
		Assert.Null(Utility.interstitial);
		// With the interstitial dropped, this load shows no ad, so the count stays at 1.
		Utility.instance.LoadLevel(3);
		Assert.Contains("-- Level 3", Then("wait 2.5"));
		Assert.Equal(1, Count(output.ToString(), "shown"));
	}
}
