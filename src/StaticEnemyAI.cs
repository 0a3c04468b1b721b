/*
 * Controls an enemy that stays in place, turns toward the player and shoots with a raycast. Update
 * calls Attack within attackDist. While the game is unpaused and the static startEnemyAttack is
 * set, Update also casts a ray at the player every frame, lowering GameController.MAX_HEALTH and
 * setting startAttack whenever the player is hit. Within enemyActivationDistance it keeps the
 * model facing the player. Attack starts a repeating Anim call for muzzle flashes. parachuteDetach
 * frees every object tagged parachute and schedules AddBoxCollider to enable their colliders.
 */
using UnityEngine;

[System.Serializable]
public class StaticEnemyAI : MonoBehaviour
{
	public Transform player;
	public Transform model;
	Transform _me;
	public Transform enemyForDist;
	public Transform playerForDist;

	public AnimationClip walkAnim;
	public AnimationClip runAnim;
	public AnimationClip pointingGunAnim;
	public AnimationClip fireAnim;
	public AnimationClip idleAnim;
	public AnimationClip attackAnim;


	public AudioClip enemyFootStep;
	public AudioClip enemyAttack1;
	public AudioClip enemyAttack2;

	public AudioClip playerHit1;
	public AudioClip playerHit2;

	public Transform checkHitByEnemy;

	
	private float tempspeed;
	public float localSpeed = 5f;
    
	public float attackDist = 5f;


	private float time;
	float alpha;

	
	private bool isEnemyHit;
	private bool isEnemyRun;

	public static bool isEnemyHitPlayer;
	/// <summary>
	/// These are static, so every instance shares them, and each instance's Start resets both to
	/// false.
	/// </summary>
	public static bool isRigidBodyAdd;
	public static bool iscolliderAdd;

	public bool isDrawBloodTexture;
	bool isMachineFire;
	public bool startAttack;

	bool isAttackAnimationStart;

	int stopMiniTankFireing;
	int countBullets;

	float nextFire;
	float fireRate = 0.2f;
	public float bulletSpeed = 10f;
	public Texture bloodTexture;

	public Transform bullet;

	public GameObject muzzelFlash;
	public GameObject muzzelFlashPosition;

	/// <summary>
	/// Range, measured between playerForDist and enemyForDist, within which the enemy tracks the
	/// player. Being static, it is one value for all instances.
	/// </summary>
	public static int enemyActivationDistance = 60;
	public static float currentHealth;
	public static bool startEnemyAttack;

	GameObject bloodEffect;
	public GameObject prefebBlood;

	bool bloodr;

	float damage = 0.5f;

	public GameObject parachute;

	GameObject[] parachuteEnemies;

	public GameObject terraindistance;

	float rayHeight;
	
	public virtual void Start()
	{
		isRigidBodyAdd = false;
		iscolliderAdd = false;

		player = GameObject.Find("player").transform;
		
		tempspeed = localSpeed;

		if (!_me) _me = transform;

		// The attack clip loops so that Anim keeps finding it playing; idle plays once.
		model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
		model.animation[idleAnim.name].wrapMode = WrapMode.Once;

		// Loaded from a Resources asset named damage, and null if no such asset exists.
		bloodTexture = (Texture)Resources.Load("damage", typeof(Texture));
		
	}

	public virtual void Update()
	{
		Vector3 v = player.position - transform.position;	

		

        RaycastHit hit;

		// Attack runs every frame in range but does nothing unless startEnemyAttack is set.
		if(Vector3.Distance(model.position, player.position) <= attackDist)
		Attack();

		if (GameController.MAX_HEALTH >= 0)
		{
			// This raycast does not depend on distance and runs every frame while the flags allow,
			// so damage is counted per frame. At 60 fps in scene1, 0.2 per frame comes to 12 per
			// second.
			if (GameController.isPause == false && GameController.showInAppScreen == false && startEnemyAttack == true)
			{

				if (Application.loadedLevelName == "scene1")
				{
					rayHeight = 2;
				}

				else if (Application.loadedLevelName == "scene2" || Application.loadedLevelName == "scene3")
				{
					rayHeight = 0.7f;
				}
				
				// rayHeight sets the ray origin height. Scenes other than the three listed keep the
				// last value.
				if (Physics.Raycast(transform.position + new Vector3(0,rayHeight,0), v, out hit))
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


						// startAttack follows whether the player was the ray's first hit this
						// frame, and the block at the end of Update reads it.
						startAttack = true;

						// Blood spawns on the step that takes health to 0 or below; damage stops
						// after that.
						if (GameController.MAX_HEALTH <= 0)
						{
							bloodEffect = Instantiate(prefebBlood, hit.point, transform.rotation) as GameObject;
							Destroy(bloodEffect, .8f);
						}

					}
					else
						startAttack = false;

					Vector3 reflectVector = hit.point - transform.position;
					Vector3 d = Vector3.Reflect(reflectVector, hit.normal);

					Debug.DrawLine(transform.position, hit.point, Color.red);
					Debug.DrawRay(hit.point, d, Color.green);
				}
			}

		}

		// Tracking happens only within enemyActivationDistance (60), measured between the two
		// helper transforms rather than the model.
		if (Vector3.Distance(playerForDist.position, enemyForDist.position) <= StaticEnemyAI.enemyActivationDistance)
		{
			if (model.animation.IsPlaying("Daying_on_belt") || model.animation.IsPlaying("Daying_on_back")
	  || model.animation.IsPlaying("MG_Die_on_back") || model.animation.IsPlaying("MG_Die_on_belt") ||
	  model.animation.IsPlaying("Daying_squat") || model.animation.IsPlaying("Daying_lying"))
			{
			}
			else
				model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);

			// Pitch and roll are zeroed even when one of the listed clips blocks the turn.
			model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);


			if (Vector3.Distance(_me.position, player.position) <= attackDist)
			{
			}

			else
			{
				if (!model.animation.IsPlaying("Daying_on_belt") && !model.animation.IsPlaying("Daying_on_back")
					 && !model.animation.IsPlaying("MG_Die_on_back") && !model.animation.IsPlaying("MG_Die_on_belt") &&
					 !model.animation.IsPlaying("Daying_squat") && !model.animation.IsPlaying("Daying_lying"))
				{

					// Out of range, the attack clip stops and the model turns again, so it slerps
					// twice toward the player in this frame.
					model.animation.Stop(attackAnim.name);
					localSpeed = tempspeed;
					isEnemyHitPlayer = false;

					model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position),
														Time.deltaTime * 9);
					model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);

					// Attack clears isEnemyRun, so EnemyRun is scheduled again after each spell of
					// attacking; in this class EnemyRun has an empty body.
					if (!isEnemyRun)
					{
						isEnemyRun = true;
						Invoke("EnemyRun", 0.5f);
					}
				}
			}
		}

		if (startAttack == true)
		{
			localSpeed = 0;

			// If one of the listed clips plays during an attack, the looping attack clip is
			// stopped so it cannot override it.
			if (model.animation.IsPlaying("Daying_on_belt") || model.animation.IsPlaying("Daying_on_back")
  || model.animation.IsPlaying("MG_Die_on_back") || model.animation.IsPlaying("MG_Die_on_belt") ||
  model.animation.IsPlaying("Daying_squat") || model.animation.IsPlaying("Daying_lying"))
			{
				model.animation.Stop(attackAnim.name);
			}
		}
		else
		{
			model.animation[attackAnim.name].layer = -1;
			localSpeed = tempspeed;
		}


	}

	public virtual void Anim()
	{
		// Only spawns a muzzle flash that lasts 0.07 s; the damage comes from the raycast in
		// Update.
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
									if (!model.animation.IsPlaying("MG_Die_belly"))
									{
										GameObject muzzelClone = (GameObject)Instantiate(muzzelFlash, muzzelFlashPosition.transform.position,
															muzzelFlashPosition.transform.rotation);
										Destroy(muzzelClone, .07f);
									}
								}
							}
						}
					}
				}
			}
		}
	}



	/// <summary>
	/// Does nothing while Daying_on_belt plays. Otherwise it plays Butt_kick on layer 30 and
	/// detaches every object in the scene tagged parachute, not just this enemy's, adding a
	/// Rigidbody to any that lacks one.
	/// </summary>
	public virtual void parachuteDetach()
	{
		if (!model.animation.IsPlaying("Daying_on_belt"))
		{
			model.animation["Butt_kick"].layer = 30;
			model.animation.Play("Butt_kick");

			isRigidBodyAdd = true;
			parachuteEnemies = GameObject.FindGameObjectsWithTag("parachute");

			for (int i = 0, l = parachuteEnemies.Length; i < l; i++)
			{
				parachuteEnemies[i].transform.parent = null;
				if (parachuteEnemies[i].GetComponent(typeof(Rigidbody)) == null)
				{
					parachuteEnemies[i].AddComponent(typeof(Rigidbody));
				}
				// The Invoke sits inside the loop, so with 3 parachutes AddBoxCollider runs 3
				// times and each run covers all of them. Tags other than the three listed schedule
				// nothing.
				if (this.model.gameObject.tag == "Hillrifleenemy" || this.model.gameObject.tag == "Hillrifleenemy2")
                {
					Invoke("AddBoxCollider", 1);
                }

				if (this.model.gameObject.tag == "Hillrifleenemy3")
					Invoke("AddBoxCollider", 0.5f);


			}
		}

	}

	/// <summary>
	/// Works on the array filled by parachuteDetach, its only scheduler here, and does nothing if
	/// the model is inactive. Each parachute's collider is enabled and stops colliding with this
	/// object's collider.
	/// </summary>
	public virtual void AddBoxCollider()
	{
		if (this.model.gameObject.activeInHierarchy)
		{
			for (int i = 0, l = parachuteEnemies.Length; i < l; i++)
			{

				parachuteEnemies[i].collider.enabled = true;

				Physics.IgnoreCollision(parachuteEnemies[i].collider, collider);

			}
		}


	}
	public virtual void Attack()
	{
		// Returns early while any listed clip plays, including hit1.
		if (model.animation.IsPlaying("Daying_on_belt") || model.animation.IsPlaying("Daying_on_back") ||
			model.animation.IsPlaying("MG_Die_on_back") || model.animation.IsPlaying("MG_Die_on_belt") || model.animation.IsPlaying("hit1") ||
	 model.animation.IsPlaying("Daying_squat") || model.animation.IsPlaying("Daying_lying"))
			return;

		if (startEnemyAttack == true)
		{
			model.animation[attackAnim.name].speed = 0.7f;
			model.animation.Play(attackAnim.name);
			if (model.animation.IsPlaying(attackAnim.name) && !isAttackAnimationStart)
			{
				InvokeRepeating("Anim", 0, 0.5f);
				isAttackAnimationStart = true;
			}
			model.animation[attackAnim.name].layer = 1;


			model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position),
													Time.deltaTime * 9);
			model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);

			isEnemyRun = false;

			if (!isEnemyHit)
				isEnemyHit = true;

		}
	}

	/// <summary>
	/// Each sound plays only if the SoundOn preference string is exactly True. Either way
	/// isEnemyHit is cleared, so Attack can set it again.
	/// </summary>
	public virtual void EnemyHitPlayer()
	{
		int changeAnim = Random.Range(0, 2);

		if (changeAnim == 0)
		{
			if (PlayerPrefs.GetString("SoundOn") == "True")
				audio.PlayOneShot(enemyAttack1, 0.5f);
		}
		else if (PlayerPrefs.GetString("SoundOn") == "True")
			audio.PlayOneShot(enemyAttack2, 0.35f);

		isEnemyHit = false;

	}

	public virtual void EnemyRun()
	{
	}

	public virtual void PlayerHit()
	{
		audio.PlayOneShot(playerHit1, 2f);
	}

	public virtual void ForDrawingBloodTexture()
	{
		isDrawBloodTexture = false;
	}
	public virtual void blood()
	{
		bloodr = true;
	}
}
