/*
 * On Start this projectile turns to face the object named "belly" and flies along its local
 * forward at ProjectileSpeed units per second, 20 by default. Touching a collider tagged
 * "spineBelly" subtracts 0.05 from the shared GameController.MAX_HEALTH.
 */
using UnityEngine;
[System.Serializable]
public class Helishelling : MonoBehaviour {
	
	GameObject target;
	public float ProjectileSpeed;
	Transform myTransform;
	public Transform start, end;
	
	public Helishelling() {
		ProjectileSpeed = 20;
	}
	public void Awake() {
		myTransform = transform;
	}
	public void Start() {
		var belly=GameObject.Find("belly");
		myTransform.LookAt(belly.transform);
	}
	
	public void Update() {
		var speed = ProjectileSpeed * Time.deltaTime;
		myTransform.Translate(Vector3.forward * speed);
		
	}
	
	public void OnTriggerEnter(Collider collide) {
		if (collide.gameObject.tag == "spineBelly") {
			print("i hit the player");
			GameController.MAX_HEALTH-=0.05f;
		}
	}
	
}
