/*
 * Each frame, turns this object from joystick input scaled by rotationSpeed and frame time: x
 * turns it left or right, and y tilts it up or down.
 */
using UnityEngine;

[System.Serializable]
public class rotateplayernew : MonoBehaviour {
public Joystick rotateJoystick;
public Vector2 rotationSpeed = new Vector2(50, 25);
private Transform thisTransform;

public virtual void Start() {
	thisTransform = GetComponent<Transform>();
}

public virtual void Update() {
	Vector2 rotateVector = rotateJoystick.position;
	
	rotateVector.x *= rotationSpeed.x;
	rotateVector.y *= rotationSpeed.y;
	
	rotateVector *= Time.deltaTime;
	
	// The turn is about world up, so it is not tilted by the current pitch; the pitch is about the
	// local X axis.
	thisTransform.Rotate(0f, rotateVector.x, 0f, Space.World);
	thisTransform.Rotate(-rotateVector.y, 0f, 0f);
}
}
