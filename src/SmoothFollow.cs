/*
 * Each LateUpdate places this object distance units behind target on the horizontal plane, eases
 * its yaw and height toward the target's, then turns it to face the target.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 5;
	public float height = -2;
	/// <summary>
	/// The damping values are rates per second; 0 would mean the camera never catches up.
	/// </summary>
	public float heightDamping = 2;
	public float rotationDamping = 3;
	
	public virtual void  LateUpdate()
	{
		if (!target)
			return;
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		// The lerp factor is a per-frame fraction: rotationDamping 3 at 60 frames per second
		// closes 5% of the remaining angle each frame.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		// Height is overwritten after the offset, so only yaw and height lag while the horizontal
		// distance is exact.
		Vector3 v = transform.position; v.y = currentHeight; transform.position = v;
		transform.LookAt(target);
	}
}
