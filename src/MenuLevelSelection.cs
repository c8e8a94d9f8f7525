/*
 * Level picker built on Menu that pages through the levels and greys out those not yet reached,
 * reading progress from the saved "level" key; Store and Main Menu leave by destroying this
 * component and adding the other menu to the same GameObject.
 */
using UnityEngine;

public class MenuLevelSelection : Menu {
	public Texture2D lockedLevel, level, leftButton, rightButton;
	public int page;
	public int levelsPerPage = 10;
	int levels = 25;

	public override void Start () {
		base.Start();
		lockedLevel = Resources.Load("LockedLevel", typeof(Texture2D)) as Texture2D;
		level = Resources.Load("Level", typeof(Texture2D)) as Texture2D;
		leftButton = Resources.Load("LeftButton", typeof(Texture2D)) as Texture2D;
		rightButton = Resources.Load("RightButton", typeof(Texture2D)) as Texture2D;
		CrossPromoOldGUI.instance.hide = true;
		page = 0;
	}

	public override void OnGUI() {
		base.OnGUI();

		GUI.skin.label.fontSize = (int)(0.045f*Screen.width);

		int xMod = (int)(relWidth*2.85f);
		int yMod = relHeight;

		// The saved value is the highest level reached, so a stored 3 unlocks levels 1 to 4; level
		// 1 is always open.
		int availableLevels = PlayerPrefs.GetInt("level")+1;

		// The last page shows the real end: with 25 levels and 10 per page, page 2 reads "Levels
		// 21 - 25".
		if (page*levelsPerPage+levelsPerPage < levels) {
			OutlinedText(new Rect(relWidth*3, relHeight*0.05f, relWidth*4, relHeight*0.75f), "Levels "+(page*levelsPerPage+1)+" - "+(page*levelsPerPage+levelsPerPage));
		}
		else {
			OutlinedText(new Rect(relWidth*3, relHeight*0.05f, relWidth*4, relHeight*0.75f), "Levels "+(page*levelsPerPage+1)+" - "+levels);
		}

		Rect r = new Rect(xMod, yMod,relWidth,relWidth);

		GUI.skin.button.fontSize = (int)(Screen.width*0.045f);

		// Exclusive upper bound clamped to levels+1: on page 2 the raw bound 31 becomes 26, so the
		// loop covers 21 to 25.
		int limit = page*levelsPerPage+1+levelsPerPage > levels ? levels+1 : page*levelsPerPage+1+levelsPerPage;
		for (int i = page*levelsPerPage+1; i < limit; i++ ) {
			if (i == 1 || availableLevels >= i) {
				GUI.DrawTexture(r, level);
				DrawOutline(r, ""+i);
				if (GUI.Button(r,""+i)) {
					Utility.instance.LoadLevelInSelection("Level "+i);
				}
			}
			else {
				GUI.DrawTexture(r, lockedLevel);
				// Disabling draws the locked button greyed and unclickable; re-enabling right
				// after keeps the following controls active.
				GUI.enabled = false;
				DrawOutline(r, ""+i);
				if (GUI.Button(r,""+i)) {}
				GUI.enabled = true;
			}

			// Buttons step right by 1.1 relWidth and wrap to a new row two relHeights down once x
			// reaches 7 relWidth.
			r.x+=(int)(relWidth*1.1f);
			if (r.x >= relWidth*7) {
				r.x = xMod;
				r.y+=relHeight*2;
			}
		}

		GUI.skin.label.fontSize = (int)(fontSize*Screen.width);
		GUI.skin.button.fontSize = (int)(fontSize*Screen.width);

		r = new Rect(relWidth,relHeight*3.5f,relWidth,relWidth);

		if (levels > levelsPerPage) {
			if (GUI.Button(r, leftButton)) {
				Switch(-1);
			}

			r.x = relWidth*8;
			if (GUI.Button(r, rightButton)) {
				Switch(1);
			}
		}

		r = new Rect(Screen.width-buttonWidth-10,Screen.height-buttonHeight-10,buttonWidth,buttonHeight);
		GUI.DrawTexture(r, button);
		DrawOutline(r, "Store");
		if (GUI.Button(r, "Store")) {
			Destroy(this);
			gameObject.AddComponent<MenuSelection>();
		}

		r = new Rect(10,Screen.height-buttonHeight-10,buttonWidth,buttonHeight);
		GUI.DrawTexture(r, button);
		DrawOutline(r, "Main Menu");
		if (GUI.Button(r, "Main Menu")) {
			Destroy(this);
			gameObject.AddComponent<MenuMain>();
		}
	}

	void Switch(int i) {
		page+=i;
		// Paging wraps both ways: with 3 pages, going back from page 0 gives 2 and going forward
		// from page 2 gives 0.
		if (page < 0) {
			page = Mathf.CeilToInt((float)levels/levelsPerPage)-1;
		}
		else if (page >= Mathf.CeilToInt((float)levels/levelsPerPage)) {
			page = 0;
		}
	}
}
