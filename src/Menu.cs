using UnityEngine;

/// <summary>
/// Base of the menus: sizes taken from the screen, the shared skin and button texture, outlined text
/// and the buttons that several menus draw.
/// </summary>
public class Menu : MonoBehaviour {
	protected Utility util;
	// Tenths of the screen, so relWidth is 100 on a 1000 px wide screen.
	protected int relWidth, relHeight;
	protected int buttonWidth, buttonHeight;
	protected Texture2D button, logo;
	protected GUISkin guiSkin;
	// Font size as a fraction of the screen width.
	protected float fontSize = 0.03f;

	public virtual void Start () {
		util = Utility.instance;
		relWidth = Screen.width/10;
		relHeight = Screen.height/10;
		buttonWidth = 2*relWidth;
		buttonHeight = relHeight;
		button = Resources.Load("Button", typeof(Texture2D)) as Texture2D;
		logo = Resources.Load("Logo", typeof(Texture2D)) as Texture2D;
		guiSkin = Resources.Load("Skin", typeof(GUISkin)) as GUISkin;
	}

	public virtual void OnGUI() {
		GUI.skin = guiSkin;
	}

	/// <summary>
	/// Draws the text in black, shifted a pixel each way, as the outline around it.
	/// </summary>
	public void DrawOutline(Rect r, string text) {
		Color c = GUI.skin.label.normal.textColor;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.Label(new Rect(r.x-1, r.y, r.width, r.height), text);
		GUI.Label(new Rect(r.x+1, r.y, r.width, r.height), text);
		GUI.Label(new Rect(r.x, r.y-1, r.width, r.height), text);
		GUI.Label(new Rect(r.x, r.y+1, r.width, r.height), text);
		GUI.skin.label.normal.textColor = c;
	}

	/// <summary>
	/// The outline with the white text on top. The colour is put back because the skin is shared.
	/// </summary>
	public void OutlinedText(Rect r, string text) {
		DrawOutline(r, text);
		Color c = GUI.skin.label.normal.textColor;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(r, text);
		GUI.skin.label.normal.textColor = c;
	}

	public void PlayButton(Rect r) {
		if (TextButton(r, "Play")) {
			Destroy(this);
			gameObject.AddComponent<MenuLevelSelection>();
		}
	}

	public void QuitButton(Rect r) {
		if (TextButton(r, "Quit")) {
			Application.Quit();
		}
	}

	public void MoreGamesButton(Rect r) {
		if (TextButton(r, "More Games")) {
			util.CrossPromo();
		}
	}

	public void DrawFreeGame(Rect r) {
		if (TextButton(r, "Free Game")) {
			util.CrossPromo();
		}
	}

	bool TextButton(Rect r, string text) {
		GUI.DrawTexture(r, button);
		DrawOutline(r, text);
		return GUI.Button(r, text);
	}
}
