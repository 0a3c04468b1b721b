/*
 * Drives one enemy soldier. Each frame it turns its model toward the player and walks toward it.
 * Within attackDist it stops and attacks. While any death clip plays, it freezes the rigidbody and
 * stops the move and attack clips. Attack casts a ray from the soldier toward the object named
 * "player" and, while the game is running, subtracts scene-dependent damage from
 * GameController.MAX_HEALTH. A repeating Anim call spawns brief muzzle flashes during the attack
 * clip, and death() plays "Die" and destroys the object five seconds later.
 */
using UnityEngine;

public class soldiersAI : MonoBehaviour {

	public Transform player;
	public Transform target;
	public Transform model;
	public GameObject muzzelFlash;
	public GameObject muzzelFlashPosition;
	public AnimationClip moveAnim;
	public AnimationClip attackAnim;
	public AnimationClip dieAnim;
	public AnimationClip idleAnim;
	public AudioClip  enemyFootStep;
	public AudioClip  enemyAttack1;
	public AudioClip  enemyAttack2;
	/// <summary>
	/// Copy of localSpeed taken in Start, used to restore walking speed each frame the player is
	/// out of range, since attacking sets localSpeed to 0.
	/// </summary>
	private float tempspeed;
	public float localSpeed = 9;
	private bool isAttackAnimationStart;
	public float attackDist = 5;
	/// <summary>
	/// These statics are shared by every soldier instance; deathbool is each soldier's own.
	/// </summary>
	public static float currentHealth = 0;
	public static bool startEnemyPlayerAttack = false;
	private float rayHeight;
	public bool deathbool;
	public void Start () {

		tempspeed = localSpeed;
		// The move clip loops continuously while walking; the attack clip is set to play once per
		// start.
		model.animation[moveAnim.name].wrapMode = WrapMode.Loop;
		model.animation[attackAnim.name].wrapMode = WrapMode.Once;
		deathbool = false;
	}
	
	public void Update () {
		 
		// Any one of these nine death clip names counts as dying, so the soldier neither walks nor
		// turns while it plays.
		if (model.animation.IsPlaying ("Daying_on_back") || model.animation.IsPlaying ("Daying_on_belt")|| model.animation.IsPlaying ("MG_Die_on_back")|| model.animation.IsPlaying ("MG_Die_on_belt")|| model.animation.IsPlaying ("Daying_squat") || model.animation.IsPlaying ("Daying_lying") || model.animation.IsPlaying ("MG_Die_belly")|| model.animation.IsPlaying ("MG_Die_squat") || model.animation.IsPlaying ("Die")) {
			rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX |RigidbodyConstraints.FreezeRotationY |RigidbodyConstraints.FreezeRotationZ ;
			model.animation.Stop (moveAnim.name);
			model.animation.Stop (attackAnim.name);
		} else {
			player=player.transform;
			// A Slerp factor of Time.deltaTime * 9 closes about 15% of the remaining angle per
			// frame at 60 fps.
			model.rotation = Quaternion.Slerp (model.rotation, Quaternion.LookRotation (player.position - model.position), Time.deltaTime * 9);

			// Pitch and roll are dropped so the model only yaws toward the player, even when the
			// player stands higher or lower.
			model.eulerAngles = new Vector3 (0, model.eulerAngles.y, 0);
			// The root transform moves at most localSpeed * deltaTime per frame, e.g. 9 * 0.016 ≈
			// 0.15 units, and not at all while attacking.
			transform.position = Vector3.MoveTowards (transform.position, player.transform.position, localSpeed * Time.deltaTime);
			model.animation.Play (moveAnim.name);
		}

		// This range check also runs during a death clip; only deathbool, set by death(), stops
		// further attacks.
		if (Vector3.Distance (model.position, player.position) <= attackDist && deathbool==false) {
			localSpeed = 0;
			Attack();
			rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationX |RigidbodyConstraints.FreezeRotationY |RigidbodyConstraints.FreezeRotationZ ;
		} else {
			// Out of range, the attack clip drops to layer -1, below the move clip, and walking
			// speed is restored.
			model.animation [attackAnim.name].layer = -1;
			localSpeed = tempspeed;
		}
	}

	public void idle(){
		model.animation.Stop (moveAnim.name);
		model.animation [idleAnim.name].layer = 7;
		model.animation.Play (idleAnim.name);
	}

	public void Attack(){
		// The aim target is looked up by the object name "player" on every call, separately from
		// the player field used for movement.
		target=GameObject.Find("player").transform;
		Vector3 direction = target.position-transform.position; 
		Quaternion rot = Quaternion.LookRotation (direction * 2f);
		rot.x=0;
		rot.z=0;
		transform.rotation = rot; 
		model.animation.Stop (moveAnim.name);
		model.animation.Stop (idleAnim.name);
		// Layer 9 and speed 0.7 apply while the shot is processed; afterwards, inside the
		// running-game check, the clip drops to layer 1.
		model.animation [attackAnim.name].layer = 9;
		model.animation [attackAnim.name].speed = 0.7f;
		model.animation.Play (attackAnim.name);
		RaycastHit hit;
		// Damage is applied only while MAX_HEALTH is at least 0 and neither the pause nor the
		// in-app screen is active.
		if (GameController.MAX_HEALTH>=0 && GameController.isPause==false && GameController.showInAppScreen==false) {
						// The ray origin is raised by 2 in scene1 and 0.7 in scenes 2 to 4; other
						// scenes keep the previous rayHeight, which starts at 0.
						if (Application.loadedLevelName == "scene1") {
								rayHeight = 2;
						} else if (Application.loadedLevelName == "scene2") {
								rayHeight = 0.7f;
						} else if (Application.loadedLevelName == "scene3") {
								rayHeight = 0.7f;
						} else if (Application.loadedLevelName == "scene4") {
								rayHeight = 0.7f;
						}

						// Only the first collider along the ray counts, so cover between soldier
						// and player blocks damage. Attack runs every frame in range, so scene4's
						// 0.6 per call is 36 per second at 60 fps.
						if (Physics.Raycast (transform.position + new Vector3 (0f, rayHeight, 0f),
					direction, out hit)
			&& hit.collider.tag == "player") {
					if (Application.loadedLevelName == "scene1") {
							GameController.MAX_HEALTH -= 0.2f;
					} else if (Application.loadedLevelName == "scene2") {
							GameController.MAX_HEALTH -= 0.2f;
					} else if (Application.loadedLevelName == "scene3") {
							GameController.MAX_HEALTH -= 0.3f;
					} else if (Application.loadedLevelName == "scene4") {
							GameController.MAX_HEALTH -= 0.6f;
					}
				
					// These lines draw the shot and its reflection only in the editor's Scene
					// view.
					Vector3 lineDir = hit.point - transform.position;
					Vector3 refDir = Vector3.Reflect (lineDir, hit.normal);
					Debug.DrawLine (transform.position, hit.point, Color.red);
					Debug.DrawRay (hit.point, refDir, Color.green);
				
			
			}


		// The flag is set once and not cleared in this class, so Anim starts repeating every 0.5 s
		// at most once per soldier.
		if (model.animation.IsPlaying (attackAnim.name) && isAttackAnimationStart == false) {
			InvokeRepeating ("Anim", 0, 0.5f);
			isAttackAnimationStart=true;
		}
			model.animation [attackAnim.name].layer = 1;
		}
	}

	/// <summary>
	/// Plays "Die" on layer 50 and stops all other clips. The five-second Destroy delay leaves time
	/// for the clip to play.
	/// </summary>
	public void death(){
    
		deathbool = true;
		gameObject.animation ["Die"].layer = 50;
		gameObject.animation.Play ("Die", PlayMode.StopAll);

		Destroy (gameObject,5);
	}

	public void Anim (){
		// A flash appears only while the attack clip plays and "Die" does not, and each flash is
		// removed after 0.07 s.
		if (model.animation.IsPlaying (attackAnim.name) && !model.animation.IsPlaying("Die")) {
			GameObject flash = Instantiate (muzzelFlash, muzzelFlashPosition.transform.position, muzzelFlashPosition.transform.rotation) as GameObject;
			Destroy (flash, 0.07f);
		}
	}

	public void Main () {
	}
}
