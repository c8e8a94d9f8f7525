/*
 * Main menu built on Menu that shows either the title screen or a credits screen, toggled by
 * showCredit. Start restores normal time scale, aims the camera at target 0 through SmoothFollow
 * and, when util.loadStore is set, switches straight to the store; the title buttons lead to the
 * store, play, quit and more games. The cross-promotion overlay is hidden while credits show and
 * shown again on Back.
 */
using UnityEngine;

public class MenuMain : Menu {
	bool showCredit;
	Texture2D credit;
	CrossPromoOldGUI crossPromo;

	public override void Start () {
		base.Start();
		Time.timeScale = 1;
		credit = Resources.Load("Credit", typeof(Texture2D)) as Texture2D;
		crossPromo = CrossPromoOldGUI.instance;
		crossPromo.hide = false;
		Camera.main.gameObject.GetComponent<SmoothFollow>().SetTarget(0, 20, 3);
		// The flag is cleared before switching so the store opens only once; the menu then
		// replaces itself with MenuSelection on the same GameObject.
		if (util.loadStore) {
			util.loadStore = false;
			Destroy(this);
			gameObject.AddComponent<MenuSelection>();
		}
	}

	public override void OnGUI() {
		base.OnGUI();
		
		if (!showCredit) {
			GUI.DrawTexture(new Rect(relWidth*2+30,10,relWidth*6,relWidth*1.49f), logo);

			GUI.skin.label.fontSize = (int)(0.022f*Screen.width);
			GUI.skin.button.fontSize = (int)(0.022f*Screen.width);

			// Credits sits in the bottom-right corner; the Store button below is placed one button
			// height plus margin above it.
			Rect r = new Rect(Screen.width-buttonWidth-10,Screen.height-buttonHeight-10,buttonWidth,buttonHeight); 
			GUI.DrawTexture(r, button);
			DrawOutline(r, "Credits");
			if (GUI.Button(r, "Credits")) {
				showCredit = true;
				crossPromo.hide = true;
			}

			GUI.skin.label.normal.textColor = Color.black;
			GUI.skin.label.fontSize = (int)(fontSize*Screen.width);
			GUI.skin.button.fontSize = (int)(fontSize*Screen.width);

			r = new Rect(10,10,buttonWidth,buttonHeight);
			MoreGamesButton(r);

			r = new Rect(Screen.width-buttonWidth-10f ,Screen.height-2*(buttonHeight+10f),buttonWidth,buttonHeight);
			GUI.DrawTexture(r, button);
			DrawOutline(r, "Store");
			if (GUI.Button(r, "Store")) {
				Destroy(this);
				gameObject.AddComponent<MenuSelection>();
			}

			r = new Rect(Screen.width/2-buttonWidth/2,Screen.height-buttonHeight-10, buttonWidth, buttonHeight);
			PlayButton(r);

			r = new Rect(10,Screen.height-buttonHeight-10, buttonWidth, buttonHeight);
			QuitButton(r);

			DrawFreeGame(new Rect(relWidth*0.5f,relHeight*4.5f,relWidth*2, relWidth*2.05f));
		}
		else {
			Rect r = new Rect(relWidth*2,relHeight*1.1f,relWidth*6,relHeight);
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			// The heading is drawn as an outline and then as white text over it; color and
			// alignment are reset afterwards so later labels keep the black, centered style.
			DrawOutline(r, "Music by:");
			GUI.skin.label.normal.textColor = Color.white;
			GUI.Label(r, "Music by:");
			GUI.skin.label.normal.textColor = Color.black;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;

			r = new Rect(relWidth*2.25f,relHeight*2.5f,buttonWidth*2.75f,buttonHeight*2);
			// The label size is saved so both the label and button sizes can be restored to it
			// after the smaller credit text.
			int fs = GUI.skin.label.fontSize;
			GUI.skin.label.fontSize = (int)(0.025f*Screen.width);
			GUI.skin.button.fontSize = (int)(0.025f*Screen.width);
			GUI.DrawTexture(r, button);
			DrawOutline(r,"Chipper Doodle v2 - Kevin MacLeod\nwww.incompetech.com");
			if (GUI.Button(r,"Chipper Doodle v2 - Kevin MacLeod\nwww.incompetech.com")) {
				Application.OpenURL("http://incompetech.com");
			}
			r = new Rect(relWidth*2.25f,relHeight*5f,buttonWidth*2.75f,buttonHeight*2);
			GUI.DrawTexture(r, button);
			DrawOutline(r,"Licensed under Creative Commons: \nBy Attribution 3.0");
			if (GUI.Button(r,"Licensed under Creative Commons: \nBy Attribution 3.0")) {
				Application.OpenURL("http://creativecommons.org/licenses/by/3.0/");
			}
			GUI.skin.label.fontSize = fs;
			GUI.skin.button.fontSize = fs;


			r = new Rect(relWidth*4,relHeight*8,buttonWidth,buttonHeight); // back
			GUI.DrawTexture(r, button);
			DrawOutline(r, "Back");
			if (GUI.Button(r, "Back")) {
				showCredit = false;
				crossPromo.hide = false;
			}
		}
	}
}
