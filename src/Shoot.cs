/*
 * Turns a joystick tap into one "Click" message to the object named ball(Clone); clicked blocks
 * repeats until tapCount falls back to 0.
 */
using UnityEngine;

public class Shoot : MonoBehaviour {

	private JoystickCS js;
	private GameObject inputControl;
	private bool clicked;
	
	void Start () {
		Setup();
	}
	
	public void Setup() {
		js = gameObject.GetComponent<JoystickCS>();
		inputControl = GameObject.Find("ball(Clone)");

	}
	
	void Update () {
		if (inputControl != null && js.tapCount > 0 && !clicked) {
			inputControl.SendMessage("Click");
			clicked = true;
		}
		if (js.tapCount == 0) {
			clicked = false;
		}
	}
}
