/*
 * Destroys its GameObject timeOut seconds after Awake; with detachChildren set, children are
 * unparented first so they survive.
 */
using System;
using UnityEngine;

[Serializable]
public class TimedObjectDestructor : MonoBehaviour
{
	public float timeOut = 1f;
	public bool detachChildren = false;

	public virtual void  Awake()
	{
		Invoke ("DestroyNow", timeOut);
	}
	
	public virtual void  DestroyNow()
	{
		if (detachChildren) {
			transform.DetachChildren();
		}
		DestroyObject(gameObject);
	}
}
