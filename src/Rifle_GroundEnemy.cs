/*
 * Drives a ground rifle enemy that chases the player on a Rigidbody, stops within attackDist and
 * shoots with raycasts. Each frame Update checks the distance from the model to the player. Beyond
 * attackDist it either freezes the body while one of the listed clips plays, or turns toward the
 * player and steps forward. Within attackDist it zeroes speed and calls Attack, which starts a
 * repeating Anim call that spawns muzzle flashes and lowers GameController.MAX_HEALTH when the
 * ray's first hit is tagged player. The static flags are shared by every instance.
 */
using UnityEngine;

[System.Serializable]
public class Rifle_GroundEnemy : MonoBehaviour
{
	public Transform player;
	public Transform target;
	public Transform model;

	public GameObject muzzelFlash;
	public GameObject muzzelFlashPosition;

	public AnimationClip moveAnim;
	public AnimationClip attackAnim;

	public AnimationClip dieAnim;
	public AnimationClip idleAnim;

	public AudioClip enemyFootStep;
	public AudioClip enemyAttack1;
	public AudioClip enemyAttack2;

	/// <summary>
	/// Copy of the inspector speed taken in Start, used to restore localSpeed after the attack
	/// branch sets it to 0.
	/// </summary>
	private float tempspeed;
	public float localSpeed = 9;

	private bool isEnemyHit;
	private bool isEnemyRun;

	public static bool isEnemyHitPlayer;


	private bool isAttackAnimationStart;

	float damage = .5f;
	public float attackDist = 5;

	public static float currentHealth;
	public static bool startEnemyPlayerAttack;

	public virtual void Start()
	{
		tempspeed = localSpeed;

		model.animation[moveAnim.name].wrapMode = WrapMode.Loop;
		model.animation[attackAnim.name].wrapMode = WrapMode.Once;
	}

	public virtual void Update()
	{
		// The check below is the exact complement, so a gap of exactly attackDist counts as in
		// range.
		if (Vector3.Distance(model.position, player.position) > attackDist)
		{
			// Clips with these names are the ones destroyGranadenew plays before destroying tagged
			// enemies. While one plays, the body is frozen and the move and attack clips are
			// stopped so they cannot override it.
			if (model.animation.IsPlaying("Daying_on_back"))
			{
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;


				model.animation.Stop(moveAnim.name);
				model.animation.Stop(attackAnim.name);
			}
			else if (model.animation.IsPlaying("Daying_on_belt"))
			{

				rigidbody.constraints = RigidbodyConstraints.FreezeAll;


				model.animation.Stop(moveAnim.name);
				model.animation.Stop(attackAnim.name);


			}
			else if (model.animation.IsPlaying("MG_Die_on_back"))
			{

				rigidbody.constraints = RigidbodyConstraints.FreezeAll;


				model.animation.Stop(moveAnim.name);
				model.animation.Stop(attackAnim.name);


			}
			else if (model.animation.IsPlaying("MG_Die_on_belt"))
			{

				rigidbody.constraints = RigidbodyConstraints.FreezeAll;


				model.animation.Stop(moveAnim.name);
				model.animation.Stop(attackAnim.name);

			}
			else if (model.animation.IsPlaying("Daying_squat"))
			{

				rigidbody.constraints = RigidbodyConstraints.FreezeAll;


				model.animation.Stop(moveAnim.name);
				model.animation.Stop(attackAnim.name);



			}
			else if (model.animation.IsPlaying("Daying_lying"))
			{

				rigidbody.constraints = RigidbodyConstraints.FreezeAll;


				model.animation.Stop(moveAnim.name);
				model.animation.Stop(attackAnim.name);



			}
			else if (model.animation.IsPlaying("MG_Die_belly"))
			{

				rigidbody.constraints = RigidbodyConstraints.FreezeAll;


				model.animation.Stop(moveAnim.name);
				model.animation.Stop(attackAnim.name);

			}
			else if (model.animation.IsPlaying("MG_Die_squat"))
			{

				rigidbody.constraints = RigidbodyConstraints.FreezeAll;


				model.animation.Stop(moveAnim.name);
				model.animation.Stop(attackAnim.name);

			}
			else if (model.animation.IsPlaying("Die"))
			{

				rigidbody.constraints = RigidbodyConstraints.FreezeAll;


				model.animation.Stop(moveAnim.name);
				model.animation.Stop(attackAnim.name);

			}
			else
			{
				isEnemyHitPlayer = false;

				// A Slerp factor of deltaTime*9 covers about 0.15 of the remaining angle per frame
				// at 60 fps. Zeroing the x and z Euler angles afterwards keeps only the yaw, so
				// the model never tilts.
				model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position),
													Time.deltaTime * 9);
				model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);

				// The local forward axis is scaled by localSpeed, so at 9 units per second and 60
				// fps each step moves 0.15 units.
				Vector3 forward = model.TransformDirection(0, 0, localSpeed);
				rigidbody.MovePosition(rigidbody.position + forward * Time.deltaTime);

				model.animation.Play(moveAnim.name);
			}

			// isEnemyRun is set here and never cleared in this class, so the footstep sound plays
			// only once per component.
			if (!isEnemyRun)
			{
				isEnemyRun = true;
				Invoke("EnemyRun", 0.1f);
			}
		}

		if (Vector3.Distance(model.position, player.position) <= attackDist)
		{
			localSpeed = 0;
			Attack();
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
		else
		{
			model.animation[attackAnim.name].layer = -1;
			localSpeed = tempspeed;
		}
	}


	public virtual void idle()
	{
		model.animation.Stop(moveAnim.name);
		model.animation[idleAnim.name].layer = 7;
		model.animation.Play(idleAnim.name);
	}



	public virtual void Attack()
	{
		// Looks up the object named player on every call, which is every frame while in range.
		target = GameObject.Find("player").transform;

		Vector3 vector = target.position - transform.position;
		// Scaling by 2 leaves the direction unchanged, and direction is all LookRotation uses.
		// Zeroing x and z drops the tilt parts of the rotation and keeps the y and w parts.
		Quaternion quaternion = Quaternion.LookRotation(vector * 2);

		quaternion.x = 0;
		quaternion.z = 0;

		transform.rotation = quaternion;

		if (startEnemyPlayerAttack == true)
		{

			model.animation.Stop(moveAnim.name);
			model.animation.Stop(idleAnim.name);
			// The clip is played on layer 9 and then moved to layer 1. The latch starts Anim the
			// first time the clip is found playing, and Anim then repeats every 0.5 s for the life
			// of the component.
			model.animation[attackAnim.name].layer = 9;
			model.animation[attackAnim.name].speed = 0.7f;
			model.animation.Play(attackAnim.name);
			if (model.animation.IsPlaying(attackAnim.name) && !isAttackAnimationStart)
			{
				InvokeRepeating("Anim", 0, 0.5f);
				isAttackAnimationStart = true;
			}
			model.animation[attackAnim.name].layer = 1;
		}
	}

	public virtual void EnemyHitPlayer()
	{

		// With int bounds Random.Range excludes the upper bound, so changeAnim is 0 or 1 and each
		// clip has an even chance.
		int changeAnim = Random.Range(0, 2);

		if (changeAnim == 0)
			audio.PlayOneShot(enemyAttack1, 2f);
		else
			audio.PlayOneShot(enemyAttack2, 2f);
	}

	public virtual void EnemyRun()
	{
		audio.PlayOneShot(enemyFootStep, 5f);
	}

	public virtual void Anim()
	{
		

		if (model.animation.IsPlaying(attackAnim.name))
		{
			if (!model.animation.IsPlaying("Daying_on_back"))
			{
				if (!model.animation.IsPlaying("Daying_on_belt"))
				{
					if (!model.animation.IsPlaying("MG_Die_on_back"))
					{
						if (!model.animation.IsPlaying("MG_Die_on_belt"))
						{
							if (!model.animation.IsPlaying("Daying_squat"))
							{
								if (!model.animation.IsPlaying("Daying_lying"))
								{
									if (!model.animation.IsPlaying("MG_Die_belly") && !model.animation.IsPlaying("MG_Die_squat") && !model.animation.IsPlaying("Die"))
									{
										GameObject muzzelClone = (GameObject)Instantiate(muzzelFlash, muzzelFlashPosition.transform.position,
															muzzelFlashPosition.transform.rotation);
										Destroy(muzzelClone, .07f);

										Vector3 v = player.position - transform.position;

										RaycastHit hit;
										// Ray origin height depends on the scene: 2 units in
										// scene1 and 0.7 in scene2 and scene3. Any other scene
										// keeps the previous value, which starts at 0.
										if (Application.loadedLevelName == "scene1")
										{
											rayHeight = 2;
										}
										
										else if (Application.loadedLevelName == "scene2" || Application.loadedLevelName == "scene3")
										{
											rayHeight = 0.7f;
										}

										Ray ray = new Ray(transform.position + new Vector3(0, rayHeight, 0), v);

										// Only the first collider hit counts, so anything between
										// the enemy and the player absorbs the shot. One shot
										// every 0.5 s takes 0.2 in scene1 and scene2 and 0.3 in
										// scene3, which is 0.6 per second in scene3.
										if (Physics.Raycast(ray, out hit))
										{
											if (hit.collider.tag == "player")
											{
												if (Application.loadedLevelName == "scene1")
												{
													GameController.MAX_HEALTH -= 0.2f;
												}
												
												else if (Application.loadedLevelName == "scene2")
												{
													GameController.MAX_HEALTH -= 0.2f;
												}
												else if (Application.loadedLevelName == "scene3")
												{
													GameController.MAX_HEALTH -= 0.3f;
												}
												Vector3 p = hit.point - transform.position;
												Vector3 d = Vector3.Reflect(p, hit.normal);

												Debug.DrawLine(transform.position, hit.point, Color.red);
												Debug.DrawRay(hit.point, d, Color.green);
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		


	}
	float rayHeight;

}
