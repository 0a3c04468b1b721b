/*
 * Flies the helicopter through target1 to target5 using one boolean flag per leg. Reaching a
 * trigger named "helipointN" ends that leg and disables the point's collider. It also flickers the
 * shell object, turns the helicopter toward the player and schedules shots and the next leg
 * through chained Invoke calls. After point 5, moveToNextPoint6 re-enables colliders 2 to 4 and
 * restarts at leg 2, so legs 2 to 5 then repeat. Start also applies the saved "SoundOn" preference
 * to the global audio volume.
 */
using UnityEngine;

[System.Serializable]
public class Helimove_2 : MonoBehaviour {

	public Transform target1;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public Transform target5;
	 /// <summary>
	 /// Exactly one leg flag is meant to be true at a time, and Update's else-if chain moves toward
	 /// only the first true one. While every leg flag is false, such as during a firing pause, the
	 /// helicopter hovers.
	 /// </summary>
	 private bool moveHeliPoint1 = true ;
	 private bool moveHeliPoint2 = false;
	 private bool moveHeliPoint3  = false;
	 private bool moveHeliPoint4 = false;
		private bool moveHeliPoint5 = false;
	 /// <summary>
	 /// The facing flags are checked independently of the legs. Each is raised on arrival at point
	 /// 1, 2 or 4 and cleared when the next leg starts.
	 /// </summary>
	 private bool rotateTowardsPlayer1 = false;
	 private bool rotateTowardsPlayer2 = false;
	 private bool rotateTowardsPlayer3 = false;
	 public GameObject belly;
	public GameObject player;
	
	public GameObject shellPrefab;
	public GameObject shell;
	private GameObject shellImpact;
	
	private bool firing = false;
	// Use this for initialization
	void Start () {
		moveHeliPoint1 = true;
		moveHeliPoint2 = false;
		moveHeliPoint3 = false;
		moveHeliPoint4 = false;
		moveHeliPoint5 = false;
		rotateTowardsPlayer1 = false;
		rotateTowardsPlayer2 = false;
		rotateTowardsPlayer3 = false; 
		
		// Only the exact string "False" mutes. Any other value, including a missing key, is
		// rewritten as "True" and sets full volume.
		if (PlayerPrefs.GetString ("SoundOn") == "False") {
			AudioListener.volume = 0;
		} else {
			PlayerPrefs.SetString("SoundOn","True");
			AudioListener.volume = 1; 
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (rotateTowardsPlayer1) {
						// The player is looked up by the name "player" every frame rather than
						// through the player field.
						Vector3 targetDir = GameObject.Find ("player").transform.position - transform.position;

						// 2 × deltaTime radians per frame gives a turn rate of 2 radians per
						// second.
						float step = 2 * Time.deltaTime;

						Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, step, 10);
						Debug.DrawRay (transform.position, newDir * 100, Color.blue);
						transform.rotation = Quaternion.LookRotation (newDir);
				}

				if (rotateTowardsPlayer2) {
						Vector3 targetDir = GameObject.Find ("player").transform.position - transform.position;

						float step = 2 * Time.deltaTime;

						Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, step, 10);
						Debug.DrawRay (transform.position, newDir * 100, Color.blue);
						transform.rotation = Quaternion.LookRotation (newDir);
				}
		if (rotateTowardsPlayer3) {
						Vector3 targetDir = GameObject.Find ("player").transform.position - transform.position;

						float step = 2 * Time.deltaTime;

						Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, step, 10);
						Debug.DrawRay (transform.position, newDir * 100, Color.blue);
						transform.rotation = Quaternion.LookRotation (newDir);
				}
				// The facing blocks above run first. A following leg block can overwrite the
				// rotation, but none runs while a facing flag is set, because each leg flag is
				// cleared on arrival.
				if(moveHeliPoint1)
				{
						Vector3 targetDir = target1.transform.position - transform.position;

						float step = 2 * Time.deltaTime;

						// A max magnitude delta of 0 keeps the direction's length unchanged,
						// unlike the facing blocks, which use 10.
						Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, step, 0);
						Debug.DrawRay (transform.position, newDir * 100, Color.blue);
						transform.rotation = Quaternion.LookRotation (newDir);
						// MoveTowards caps the step at 25 units per second and stops exactly on
						// the target, so the trigger at the point can fire.
						transform.position = Vector3.MoveTowards (transform.position, target1.transform.position, Time.deltaTime *25);}
				else if(moveHeliPoint2)
				{
						Vector3 targetDir = target2.transform.position - transform.position;
						
						float step = 2 * Time.deltaTime;
						
						Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, step, 0);
						Debug.DrawRay (transform.position, newDir * 100, Color.blue);
						transform.rotation = Quaternion.LookRotation (newDir);
						transform.position = Vector3.MoveTowards (transform.position, target2.transform.position, Time.deltaTime*25);
				}
				else if(moveHeliPoint3)
				{
						Vector3 targetDir = target3.transform.position - transform.position;
						
						float step = 2 * Time.deltaTime;
						
						Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, step, 0);
						Debug.DrawRay (transform.position, newDir * 100, Color.blue);
						transform.rotation = Quaternion.LookRotation (newDir);
						transform.position = Vector3.MoveTowards (transform.position, target3.transform.position, Time.deltaTime*25);
				}

		 else if (moveHeliPoint4) {
						Vector3 targetDir = target4.transform.position - transform.position;

						float step = 2 * Time.deltaTime;

						Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, step, 0);
						Debug.DrawRay (transform.position, newDir * 100, Color.blue);
						transform.rotation = Quaternion.LookRotation (newDir);
						transform.position = Vector3.MoveTowards (transform.position, target4.transform.position, Time.deltaTime * 25);
				}

				else if (moveHeliPoint5) {
						Vector3 targetDir = target5.transform.position - transform.position;

						float step = 2 * Time.deltaTime;

						Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, step, 0);
						Debug.DrawRay (transform.position, newDir * 100, Color.blue);
						transform.rotation = Quaternion.LookRotation (newDir);
						transform.position = Vector3.MoveTowards (transform.position, target5.transform.position, Time.deltaTime * 25);
				}
		 
	}

	void OnTriggerEnter(Collider collider) {
		// The checks compare the trigger object's name, so waypoint triggers must carry these
		// exact names.
		if (collider.gameObject.name =="helipoint1") 
		{
				moveHeliPoint1 = false;
				// Disabling the reached point's collider stops it from re-triggering while the
				// helicopter hovers inside it.
				target1.collider.enabled=false;
				shell.SetActive(true);
				Invoke("setShell",0.2f);
				rotateTowardsPlayer1=true;
				// Point 1's sequence runs fire at 5 s, fireAgain 1 s later, then moveToNextPoint2
				// 2 s after that, about 8 s in all.
				Invoke("fire",5);
	
		}
		if(collider.gameObject.name =="helipoint2")
				{
						moveHeliPoint2 = false;
						target2.collider.enabled=false;
						shell.SetActive(true);
						Invoke("setShell",0.2f);
						rotateTowardsPlayer2=true;
						Invoke("fire2",0.5f);
						Invoke("moveToNextPoint3",2.3f);

		}
		if (collider.gameObject.name == "helipoint3") {
						
						moveHeliPoint3 = false;
						target3.collider.enabled=false;
						Invoke("moveToNextPoint4",2.3f);
				}
		if (collider.gameObject.name == "helipoint4") {
			moveHeliPoint4 = false;
			target4.collider.enabled=false;
			// Target5's collider is switched on here, just before leg 5 can begin.
			target5.collider.enabled=true;
			shell.SetActive(true);
			Invoke("setShell",0.2f);
			rotateTowardsPlayer3 = true;
			Invoke("fire2",0.5f);
			Invoke("moveToNextPoint5",2.3f);
		}
		if (collider.gameObject.name == "helipoint5") {
			
			moveHeliPoint5 = false;
			target5.collider.enabled=false;
			// Point 5 schedules moveToNextPoint6, which starts the loop back at leg 2.
			Invoke("moveToNextPoint6",2.3f);

		}
	}
	
	void fire() {
		
			// Spawns the shell at the object named "Gun" with the helicopter's rotation, and
			// destroys it after 3 s.
			shellImpact=Instantiate(shellPrefab,GameObject.Find("Gun").transform.position,transform.rotation) as GameObject;
			Destroy(shellImpact, 3.0f);
				Invoke("fireAgain",1);
	}
		/// <summary>
		/// Together with setShellagain, this makes the shell object visible, then hidden at 0.2 s,
		/// then visible again at 0.4 s. A later moveToNextPoint call hides it.
		/// </summary>
		void setShell()
		{
			shell.SetActive (false);
			Invoke ("setShellagain", 0.2f);
		}
		void setShellagain()
		{
			shell.SetActive (true);
		}
		
		/// <summary>
		/// A single shot with no follow-up, used at points 2 and 4.
		/// </summary>
		void fire2() {
			
			shellImpact=Instantiate(shellPrefab,GameObject.Find("Gun").transform.position,transform.rotation) as GameObject;
			Destroy(shellImpact, 3.0f);
		}
		
		/// <summary>
		/// The second shot of point 1, which then schedules the start of leg 2.
		/// </summary>
		void fireAgain() {

				shellImpact=Instantiate(shellPrefab,GameObject.Find("Gun").transform.position,transform.rotation) as GameObject;
			Destroy(shellImpact, 3.0f);
				Invoke("moveToNextPoint2",2);
	}


	void moveToNextPoint2()
	{
			shell.SetActive (false);
		moveHeliPoint2=true;
		rotateTowardsPlayer1=false;
	}
	void moveToNextPoint3()
	{
			shell.SetActive (false);
		moveHeliPoint3=true;
		rotateTowardsPlayer2=false;
	}
	void moveToNextPoint4()
	{
			shell.SetActive (false);
		moveHeliPoint4=true;
	}
	void moveToNextPoint5()
	{
		shell.SetActive (false);
		moveHeliPoint5=true;
		rotateTowardsPlayer3=false;
	}
	void moveToNextPoint6()
	{
		shell.SetActive (false);
		// Restarts at leg 2, not leg 1, and restores the colliders that earlier arrivals turned
		// off.
		moveHeliPoint2=true;
		target2.collider.enabled=true;
		target3.collider.enabled=true;
		target4.collider.enabled=true;
	}
}
