/*
 * Turns the object from mouse drag, but only in the Windows editor, while the game is unpaused and
 * mouse button 0 is held. The pointer must also be outside the rightmost 15% of the screen. Drag
 * deltas add up in rotationX and rotationY, are clamped, and are applied on top of the rotation
 * captured in Start.
 */
using UnityEngine;
using RotationAxes = rotationlimit.RotationAxes;

[System.Serializable]
public class MouseLock : MonoBehaviour {
	
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 0.5f;
	public float sensitivityY = 0.5f;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -20F;
	public float maximumY = 20F;
	
	public float rotationX = 0.0f;
	public float rotationY = 0.0f;

	public Quaternion originalRotation;

	/// <summary>
	/// This is computed once, when the component is created. At 1920 pixels wide the active area is
	/// 0 to 1632, and later resolution changes are not picked up.
	/// </summary>
	private Rect rectRotate = new Rect(0, 0, Screen.width - Screen.width * 0.15f, Screen.height);
	
	void Update() 
	{
		if (!GameController.gamepaused) {
			if (Application.platform == RuntimePlatform.WindowsEditor) {
				if (rectRotate.Contains (Input.mousePosition) && Input.GetMouseButton (0)) {
						if (axes == RotationAxes.MouseXAndY) {
								// Read the mouse input axis
								rotationX += Input.GetAxis ("Mouse X") * sensitivityX;
								rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;
				
								// ClampAngle wraps once by 360 and then clamps. A pitch of 25
								// becomes the maximum, 20.
								rotationX = ClampAngle (rotationX, minimumX, maximumX);
								rotationY = ClampAngle (rotationY, minimumY, maximumY);
				
								Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
								Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, -Vector3.right);
				
								// Yaw is applied first, then pitch about the yawed axis, both
								// relative to originalRotation.
								transform.localRotation = originalRotation * xQuaternion * yQuaternion;
						} else if (axes == RotationAxes.MouseX) {
								rotationX += Input.GetAxis ("Mouse X") * sensitivityX;
								rotationX = ClampAngle (rotationX, minimumX, maximumX);
				
								Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
								transform.localRotation = originalRotation * xQuaternion;
						} else {
								rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;
								rotationY = ClampAngle (rotationY, minimumY, maximumY);
				
								Quaternion yQuaternion = Quaternion.AngleAxis (-rotationY, Vector3.right);
								transform.localRotation = originalRotation * yQuaternion;
						}
			
				}
			}
		}
	}
	

	
	void Start()
	{
		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
		// All later rotations are built from this starting local rotation, not added to the
		// current one.
		originalRotation = transform.localRotation;
	}
	
	public float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
