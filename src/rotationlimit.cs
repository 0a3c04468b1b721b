/*
 * While GameController.gamepaused is false, each touch inside rectRotate rotates this object by
 * its drag delta in the mode set by axes. Pitch builds up in rotationY and is clamped to
 * minimumY..maximumY. Start freezes any Rigidbody rotation so physics does not turn the object.
 */
using UnityEngine;

[System.Serializable]
public class rotationlimit : MonoBehaviour {
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
public RotationAxes axes = RotationAxes.MouseXAndY;
public float sensitivityX = 0.5f;
public float sensitivityY = 0.5f;

public float minimumX = -360;
public float maximumX = 360;

public float minimumY = -20;
public float maximumY = 20;

public float rotationX = 0;
public float rotationY = 0;

public Quaternion originalRotation;

/// <summary>
/// Sized once, when the component is created: on a 1000-pixel-wide screen it spans x 0 to 850,
/// which leaves the right strip out.
/// </summary>
private Rect rectRotate = new Rect(0,0,Screen.width-(Screen.width*0.15f),Screen.height);

public virtual void Update ()
{
	if(GameController.gamepaused==false){
	for (int i = 0; i < Input.touchCount; ++i) {
			Touch touch = Input.GetTouch(i);
					if(rectRotate.Contains(touch.position)&&Input.touchCount>0){
						if (axes == RotationAxes.MouseXAndY)
						{
							// This local hides the rotationX field, which stays unchanged, and yaw
							// is not clamped.
							float rotationX = transform.localEulerAngles.y + touch.deltaPosition.x * sensitivityX ;
						
							rotationY += touch.deltaPosition.y * sensitivityY;
							// Example: 18 plus a 10-pixel drag times 0.5 gives 23, which is
							// clamped to 20.
							rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
						
							transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
						}
						else if (axes == RotationAxes.MouseX)
						{
							transform.Rotate(0, touch.deltaPosition.x * sensitivityX , 0);
						}
						else
						{
							rotationY += touch.deltaPosition.y * sensitivityY;
							rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
						
							transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
						}
				}
			}
	}
}

public virtual void Start()
{
	// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
		GetComponent<Rigidbody>().freezeRotation = true;
	originalRotation = transform.localRotation;
}

/// <summary>
/// An angle outside -360..360 moves one turn back toward range, so 400 becomes 40, and is then
/// clamped to min..max.
/// </summary>
public virtual float ClampAngle (float angle, float min, float max)
{
	if (angle < -360)
		angle += 360;
	if (angle > 360)
		angle -= 360;
	
	return Mathf.Clamp (angle, min, max);
	
}
}
