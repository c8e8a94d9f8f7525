/*
 * Menu-based overlay that toggles music volume between 0 and 0.4 on the AudioSource of its own
 * GameObject, and makes Escape quit from scene 0 or return to scene 0 from any other. It also
 * stops the screen from sleeping and hides the toggle while util reports loading.
 */
using UnityEngine;

/// <summary>
/// Draws the mute toggle at the top right and handles Escape.
/// </summary>
public class MuteButton : Menu {
	public bool amazonAppStore;

	bool muted;
	public Texture2D buttonMute;
	public Texture2D buttonUnmute;
	Texture2D tex;

	public override void Start() {
		base.Start();
		buttonMute = Resources.Load("Sound", typeof(Texture2D)) as Texture2D;
		buttonUnmute = Resources.Load("NoSound", typeof(Texture2D)) as Texture2D;
		tex = buttonMute;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (Application.loadedLevel == 0) {
				Application.Quit();
			}
			else {
				Application.LoadLevel(0);
			}
		}
	}

	public override void OnGUI() {
		base.OnGUI();
		if (!util.loading) {
			GUI.DrawTexture(new Rect(Screen.width-buttonHeight-10, 10, buttonHeight, buttonHeight), tex);

			// The button is drawn fully transparent so only the icon texture shows; the color is
			// restored to opaque afterwards.
			GUI.color = new Color(1,1,1,0);
			if (GUI.Button(new Rect(Screen.width-relWidth*0.5f-10, 10, relWidth*0.5f, relWidth*0.5f),"")) {
				muted = !muted;
				if (muted) {
					GetComponent<AudioSource>().volume = 0;
					tex = buttonUnmute;
				}
				else {
					GetComponent<AudioSource>().volume = 0.4f;
					tex = buttonMute;
				}
			}
			GUI.color = new Color(1,1,1,1);

			GUI.skin = guiSkin;
		}
	}
}
