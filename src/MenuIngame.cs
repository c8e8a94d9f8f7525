/*
 * In-game overlay built on Menu: a more-games button at top left, a reload button that reloads the
 * current level through util, and a shots counter that other code updates through SetShotsLeft.
 */
using UnityEngine;

public class MenuIngame : Menu {
	Texture2D reloadTex;
	public int shotsLeft = 0;

	public override void Start () {
		base.Start();
		reloadTex = Resources.Load("Reload", typeof(Texture2D)) as Texture2D;
	}

	public override void OnGUI() {
		base.OnGUI();

		Rect r = new Rect(10,10,buttonWidth,buttonHeight);
		MoreGamesButton(r);

		r = new Rect(Screen.width-2*buttonHeight-20, 10, buttonHeight, buttonHeight);
		GUI.DrawTexture(r, reloadTex);
		if (GUI.Button(r, "")) {
			util.LoadLevel(Application.loadedLevel);
		}

		r = new Rect(relWidth*4,0,relWidth*2,relHeight);
		GUI.skin.label.fontSize = (int)(fontSize*Screen.width);
		OutlinedText(r, "Shots left: "+shotsLeft);
	}

	public void SetShotsLeft(int i) {
		shotsLeft = i;
	}
}
