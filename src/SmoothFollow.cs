using UnityEngine;
 
[AddComponentMenu("Camera-Control/Smooth Follow C#")]
public class SmoothFollow : MonoBehaviour {
	
	// The target we are following
	public Transform target;
	/// <summary>
	/// Preset targets, picked by index through SetTarget(int, float, float).
	/// </summary>
	public Transform[] targets;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
 
	void LateUpdate () {
		// Early out if we don't have a target
		if (!target)
			return;

		// Calculate the current rotation angles
		float newTargetRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
 
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
 
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, newTargetRotationAngle, rotationDamping * Time.deltaTime);
 
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
 
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Horizontal placement is not damped; only yaw and height ease toward their goals.
		transform.position -= currentRotation * Vector3.forward * distance;
 
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);
	}

	/// <summary>
	/// Snaps instead of easing. A damping of 500 pushes the Lerp factor to 1 at up to 500 fps, then
	/// the old values return.
	/// </summary>
	public void InstantLookAt(Transform t) {
		target = t;
		float hD = heightDamping;
		float rD = rotationDamping;
		heightDamping = 500;
		rotationDamping = 500;
		LateUpdate();
		heightDamping = hD;
		rotationDamping = rD;
	}

	public void SetTarget(Transform t) {
		target = t;
	}

	public void SetTarget(int i, float d, float h) {
		if (i < targets.Length && i >= 0) {
			// The first target is jumped to directly rather than eased in from wherever the camera
			// was.
			if (target == null) {
				InstantLookAt(targets[i]);
			}
			target = targets[i];
			distance = d;
			height = h;
		}
	}

	public void SetTarget(Transform t, float d, float h) {
		target = t;
		distance = d;
		height = h;
	}
}
