// The start: plays the Unity engine's part for these scripts. It registers the scenes and prefabs that
// the engine's scene files would hold, loads scene 0, then runs frames on typed commands and prints each
// last frame as text.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Host {
	public static void Main(string[] args) {
		Start(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	/// <summary>
	/// A fresh world with its saved ints in prefsFile, showing scene 0.
	/// </summary>
	public static void Start(string prefsFile) {
		Engine.Reset();
		PlayerPrefs.file = prefsFile;
		Engine.scenes.Add(new KeyValuePair<string, Action>("Menu", MenuScene));
		for (int i = 1; i <= 25; i++) {
			Engine.scenes.Add(new KeyValuePair<string, Action>("Level "+i, LevelScene));
		}
		GameObject music = Resources.Add("Music", new GameObject("Music"));
		music.AddComponent<Utility>().loadingTexture = Resources.Load("Loading", typeof(Texture2D)) as Texture2D;
		music.AddComponent<AudioSource>().volume = 0.4f;
		music.AddComponent<MuteButton>();
		Resources.Add("CrossPromo", new GameObject("CrossPromo")).AddComponent<CrossPromoOldGUI>();
		Application.LoadLevel(0);
		// The scene loads at the end of the first frame; the menu starts the Music object in the next.
		for (int i = 0; i < 3; i++) {
			Engine.Frame();
		}
		Print();
	}

	static void MenuScene() {
		SmoothFollow follow = MainCamera();
		follow.targets = new[] { View("Title View", 0), View("Store View", 90) };
		new GameObject("Menu").AddComponent<MenuMain>();
		new GameObject("CrossPromo").AddComponent<CrossPromoOldGUI>();
		new GameObject("Selector").AddComponent<Selector>().objects = new[] {
			Skin("Classic", 0), Skin("Beach Ball", 50), Skin("Eight Ball", 100)
		};
	}

	static void LevelScene() {
		GameObject ball = new GameObject("ball(Clone)");
		MainCamera().target = ball.transform;
		new GameObject("Menu").AddComponent<MenuIngame>();
		GameObject joystick = new GameObject("Joystick");
		joystick.AddComponent<JoystickCS>().zone = new Rect(0, 0, 256, 256);
		joystick.AddComponent<Shoot>();
		UpDown upDown = new GameObject("UpDown").AddComponent<UpDown>();
		upDown.x = 0.85f;
		upDown.width = 0.1f;
	}

	static SmoothFollow MainCamera() {
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		return camera.AddComponent<SmoothFollow>();
	}

	static Transform View(string name, float yaw) {
		Transform t = new GameObject(name).transform;
		t.position = new Vector3(yaw/10, 0, 0);
		t.eulerAngles = new Vector3(0, yaw, 0);
		return t;
	}

	static Selector.SelectionObject Skin(string name, int creditCost) {
		return new Selector.SelectionObject { gameObject = new GameObject(name), name = name, creditCost = creditCost };
	}

	/// <summary>
	/// Runs one typed command: click X Y, click CAPTION, key Escape, touch X Y or wait SECONDS.
	/// Clicks are in GUI coordinates (origin top left), touches in touch coordinates (origin bottom left).
	/// </summary>
	public static void Command(string line) {
		string[] words = line.Trim().Split(' ');
		float x = 0, y = 0;
		bool point = words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y);
		if (Input.touches.Length > 0) {
			// The touch held since the last command ends first.
			Input.touches = new Touch[0];
			Engine.Frame();
		}
		switch (words[0]) {
			case "click":
				string caption = line.Trim().Substring(5).Trim();
				var found = GUI.buttons.Where(b => b.Key == caption).Select(b => b.Value).ToList();
				if (!point && found.Count == 0) {
					Console.WriteLine("no button \""+caption+"\"");
					return;
				}
				Rect r = point ? new Rect(x, y, 0, 0) : found[0];
				Engine.Frame(new Vector2(r.x+r.width/2, r.y+r.height/2));
				break;
			case "key":
				Engine.Frame(null, (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				break;
			case "touch":
				// The touch is held until the next command.
				Input.touches = new[] { new Touch { position = new Vector2(x, y), tapCount = 1 } };
				Engine.Frame();
				break;
			case "wait":
				for (float t = 0; t < float.Parse(words[1]); t += Engine.frameTime) {
					Engine.Frame();
				}
				break;
			default:
				Console.WriteLine("commands: click X Y, click CAPTION, key Escape, touch X Y, wait SECONDS");
				return;
		}
		Engine.Frame();
		Print();
	}

	static void Print() {
		if (Application.quit) {
			return;
		}
		Console.WriteLine("-- "+Engine.scenes[Application.loadedLevel].Key);
		foreach (string entry in GUI.frame.Distinct()) {
			Console.WriteLine(entry);
		}
		SmoothFollow follow = Camera.main.GetComponent<SmoothFollow>();
		Console.WriteLine("camera "+follow.transform.position+(follow.target ? " following "+follow.target.gameObject.name : ""));
		UpDown upDown = UnityEngine.Object.FindObjectOfType<UpDown>();
		if (upDown) {
			Console.WriteLine("up/down input "+upDown.input);
		}
	}
}
