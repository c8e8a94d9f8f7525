/*
 * Holds a source GameObject and an array of target GameObjects.
 */
using UnityEngine;

public class SelectedObject : MonoBehaviour {
	public GameObject getMatFrom;
	public GameObject[] setMatOn;
}
