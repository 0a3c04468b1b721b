using UnityEngine;

[System.Serializable]
public class rotateWheels : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	// Applies steady torque about the local X axis every frame while move_jeep.wheelsStopped is false.
	if(move_jeep.wheelsStopped==false)
	transform.rigidbody.AddTorque(-0.1f, 0, 0) ;  
	}
}
