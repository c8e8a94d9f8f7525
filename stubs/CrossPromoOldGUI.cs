// Stand-in for the cross-promotion script (house ads of the maker's other games): no network, a plain
// placeholder label while not hidden.
using UnityEngine;

public class CrossPromoOldGUI : MonoBehaviour {
	public static CrossPromoOldGUI instance;
	public bool hide;

	void Awake() {
		instance = this;
	}

	void OnGUI() {
		if (!hide) {
			GUI.Label(new Rect(Screen.width*0.7f, Screen.height*0.3f, Screen.width*0.25f, Screen.height*0.3f), "Promo: more games (placeholder)");
		}
	}
}
