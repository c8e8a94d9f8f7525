// Stand-in for the on-screen joystick asset: only the tap count of a touch on its zone (touch
// coordinates, origin at the bottom left), 0 when none.
using UnityEngine;

public class JoystickCS : MonoBehaviour {
	public Rect zone;
	public int tapCount;

	void Update() {
		tapCount = 0;
		foreach (Touch t in Input.touches) {
			if (zone.Contains(t.position)) {
				tapCount = t.tapCount;
			}
		}
	}
}
