/*
 * Singleton that manages the selectable skins: one shown at a time, lock state read from
 * PlayerPrefs, and the chosen one copied into Utility.
 */
using UnityEngine;

public class Selector : MonoBehaviour {
	public static Selector instance;
	public int selectionId;
	public int currentSelection;
	[SerializeField]
	public SelectionObject[] objects;
	public int setObject;

	void Awake() {
		instance = this;
	}

	void Start () {
		for (int i = 0; i < objects.Length; i++) {
			objects[i].gameObject.SetActive(false);
			objects[i].gameObject.transform.localPosition = Vector3.zero;
			// Index 0 is never locked; others unlock once "SelectionObject"+i holds a nonzero
			// value, which CurrentSelectionUnlock writes as 1.
			if (i != 0 && PlayerPrefs.GetInt("SelectionObject"+i) == 0) {
				objects[i].locked = true;
			}
			else {
				objects[i].locked = false;
			}
		}

		SelectObject(0);
		currentSelection = 0;

		// Without a stored selection, object 0 becomes the default choice.
		if (Utility.instance.selectedObject == null) {
			SetSelection();
		}
	}
	
	void Update () {
	}

	public void SelectObject(int i) {
		objects[currentSelection].gameObject.SetActive(false);
		currentSelection = i;
		objects[currentSelection].gameObject.SetActive(true);
	}

	public bool IsCurrentSelectionLocked() {
		return objects[currentSelection].locked;
	}

	public int CurrentSelectionCost() {
		return objects[currentSelection].creditCost;
	}

	public string CurrentSelectionName() {
		return objects[currentSelection].name;
	}

	public void CurrentSelectionUnlock() {
		objects[currentSelection].locked = false;
		PlayerPrefs.SetInt("SelectionObject"+currentSelection, 1);
	}

	public void Switch(int i) {
		int c = currentSelection+i;
		// Wraps for single steps: with four objects, 3+1 gives 0 and 0-1 gives 3.
		if (c >= objects.Length) {
			c = 0;
		}
		else if (c < 0) {
			c = objects.Length-1;
		}

		SelectObject(c);

	}

	public void SetSelection() {
		Utility.instance.SetSelection(objects[currentSelection].gameObject);
		setObject = currentSelection;
	}

	[System.Serializable]
	public struct SelectionObject {
		public GameObject gameObject;
		public string name;
		/// <summary>
		/// Hidden from the Inspector because Start recomputes it from saved progress.
		/// </summary>
		[HideInInspector]
		public bool locked;
		public int creditCost;
	}
}
