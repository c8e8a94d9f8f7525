/*
 * Ball skin store built on Menu that shows the Selector's current object with its name, lets the
 * player cycle with arrows, unlock it with saved credits or choose it as the active skin. Credits
 * are read once in Start and written back after each unlock; Main Menu and Play leave by swapping
 * this component for another menu.
 */
using UnityEngine;

public class MenuSelection : Menu {
	Texture2D leftButton, rightButton;
	Selector selector;
	CrossPromoOldGUI crossPromo;
	int credits;

	public override void Start () {
		base.Start();
		Time.timeScale = 1;
		leftButton = Resources.Load("LeftButton", typeof(Texture2D)) as Texture2D;
		rightButton = Resources.Load("RightButton", typeof(Texture2D)) as Texture2D;
		crossPromo = CrossPromoOldGUI.instance;
		crossPromo.hide = true;
		credits = PlayerPrefs.GetInt("Credits");
		selector = Selector.instance;
		Camera.main.gameObject.GetComponent<SmoothFollow>().SetTarget(1, 1, 0.5f);
	}

	public override void OnGUI() {
		base.OnGUI();

		Selection();
	}
		
	void Selection() {
		Rect r = new Rect(relWidth*1, relHeight*0.25f, relWidth*4.0f, relHeight*1);
		r.x = relWidth*3;
		OutlinedText(r, "Ball Skin Store");
		r.y += r.height*1.25f;
		OutlinedText(r, "Credits: "+credits);

		r.x = relWidth*4;
		r.y = relHeight*7;
		r.width = buttonWidth;
		r.height = buttonHeight;
		OutlinedText(r, selector.CurrentSelectionName());

		// if locked
		if (selector.IsCurrentSelectionLocked()) {
			r.y = relHeight*8;
			// The unlock button is disabled when credits fall short of the cost, for example 40
			// credits against a cost of 50.
			if (credits < selector.CurrentSelectionCost()) {
				GUI.enabled = false;
			}
			r.x = relWidth*4;
			GUI.DrawTexture(r, button);
			OutlinedText(r, "Unlock: "+selector.CurrentSelectionCost());
			if (GUI.Button(r, "")) {
				selector.CurrentSelectionUnlock();
				// The local count and the saved value are both lowered so the header stays in step
				// without rereading PlayerPrefs.
				credits-=selector.CurrentSelectionCost();
				PlayerPrefs.SetInt("Credits", credits);
			}
			GUI.enabled = true;
		}
		else {
			r.x = relWidth*4;
			r.y = relHeight*8;
			GUI.DrawTexture(r, button);
			string text;
			// The selected skin shows a disabled "Selected" button; any other unlocked one offers
			// "Select".
			if (selector.setObject == selector.currentSelection) {
				text = "Selected";
				GUI.enabled = false;
			}
			else {
				text = "Select";
			}
			DrawOutline(r, text);
			if (GUI.Button(r, text)) {
				selector.SetSelection();
			}
			GUI.enabled = true;
		}

		r = new Rect(relWidth*1, relHeight*5, relWidth*0.75f, relWidth*0.75f);
		GUI.DrawTexture(r, leftButton);
		// Arrows step by one, and Selector.Switch wraps at either end.
		if (GUI.Button(r, "")) {
			selector.Switch(-1);
		}
		r.x = relWidth*8;
		GUI.DrawTexture(r, rightButton);
		if (GUI.Button(r, "")) {
			selector.Switch(1);
		}

		r.x = 0;
		r.y = relHeight*8.5f;
		r.width = buttonWidth;
		r.height = buttonHeight;

		GUI.DrawTexture(r, button);
		DrawOutline(r, "Main Menu");
		if (GUI.Button(r, "Main Menu")) {
			Destroy(this);
			gameObject.AddComponent<MenuMain>();
		}
		r.x = relWidth*8;
		GUI.DrawTexture(r, button);
		DrawOutline(r, "Play");
		if (GUI.Button(r, "Play")) {
			Destroy(this);
			gameObject.AddComponent<MenuLevelSelection>();
		}
	}
}
