using UnityEngine;

using System;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour
{
	
	public Transform target;
	public float damping = 6.0f;
	public bool smooth = true;
	
	
	
	public virtual void  LateUpdate()
	{
		if (target) {
			if (smooth) {
				// Look at and dampen the rotation
				Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
				// At 60 fps with damping 6.0, each frame covers 10% of the remaining angle.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			} else {
				// Just lookat
				transform.LookAt(target);
			}
		}
	}
	
	/// <summary>
	/// Rotation is frozen so physics cannot fight the rotation set in LateUpdate.
	/// </summary>
	public virtual void  Start()
	{
		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
}
