/*
 * Moves and turns the object each frame, pauses it at waypoint triggers, spawns shell prefabs and
 * raycasts at the player to cut health. Update moves it only while moveHeli is set. OnTriggerEnter
 * clears that flag, and chained Invoke calls restore motion after 5 seconds and re-enable trig1 3
 * seconds later.
 */
using UnityEngine;

public class AutoPaths : MonoBehaviour {

	public Transform player;
	public GameObject shellPrefab;
	private GameObject shellImpact;
	public GameObject shell;
	private bool moveHeli = true;
	private bool HeliFire;
	public GameObject heliface;
	public GameObject trig1;

	public void Start () {
		moveHeli = true;
		HeliFire = false;
	}

	public void Shelling(){
		shellImpact = Instantiate(shellPrefab, transform.position, transform.rotation) as GameObject;
		Destroy(shellImpact, 0.8f);
		
		Vector3 line = player.position - transform.position;
		RaycastHit hit;
	 	
		// The ray starts half a unit above the pivot, and Shelling schedules itself again every 2
		// seconds only when the ray hits something, so a miss ends the loop.
		if (Physics.Raycast(transform.position + (new Vector3(0,0.5f,0)), line, out hit)){
			print(hit.collider.tag);
			Vector3 hitPoint = hit.point - transform.position;
			Vector3 reflect = Vector3.Reflect (hitPoint, hit.normal);
			Debug.DrawLine (transform.position, hit.point, Color.red);
			Debug.DrawRay (hit.point, reflect, Color.green);
			if(hit.collider.tag == "player")
			GameController.MAX_HEALTH -= 5;
			Invoke("Shelling", 2);
		}
	}

	public void OnTriggerEnter(Collider collider) {
	 if(collider.gameObject.tag=="triggerWaypoint")
	 {
	 	moveHeli = false;
		shellImpact = Instantiate(shellPrefab, GameObject.Find("heliFace2").transform.position, transform.rotation) as GameObject;
		transform.Translate(0,0,0);
	 print(collider.gameObject.tag);
	 trig1.SetActive(false);
	 Invoke("moveHeliForward", 5);
	}
	}

	public void HeliFirefunx(){
		HeliFire = true;
	}

	public void moveHeliForward () {
		moveHeli = true;
		Invoke("EnableTrigger",3);
	}
	public void EnableTrigger(){
		trig1.SetActive(true);
	}

	public void Update () {
	if(HeliFire == true)
	HeliFirefalse();
	if(moveHeli == true){
		// These per-frame amounts are scaled by deltaTime to give 15 units and 20 degrees per
		// second, e.g. 0.25 units per frame at 60 fps.
		transform.Translate(0,-Time.deltaTime*15,0);
	  	transform.Rotate(0,0,-Time.deltaTime*20);
	 	}
	}

	public void HeliFirefalse () 
	{
	shellImpact = Instantiate(shellPrefab, heliface.transform.position, heliface.transform.rotation) as GameObject;
	HeliFire = false;
	}

	public void moveHelifunx () {
		moveHeli = true;
		CancelInvoke("moveHelifunx");
	}
}
