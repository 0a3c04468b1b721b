/*
 * Moves an enemy between patrol points and stops at each one; on arrival it enables its
 * StaticEnemyAI and waits until destroyGranadenew.moveEnemyForward is true. Arrival clears that
 * flag, so each stop needs a new signal. Attack plays the looping attack clip, turns the model
 * toward the player and starts Anim, which spawns a short muzzle flash every half second until the
 * clip stops.
 */
using UnityEngine;
[System.Serializable]
public class patrolEnemies : MonoBehaviour
{
	
	private float Distance;
	public Transform[] patrolPoints;
	/// <summary>
	/// Private and fixed at 4 units per second, unlike the player's inspector value.
	/// </summary>
	float patrolWalkSpeed = 4f;
	public AnimationClip[] patrolWalkAnimationList;
	public AnimationClip[] patrolIdleAnimationList;
	public AnimationClip[] patrolCrouchAnimationList;
	public float delayAtPatrolPointMin = 2f;
	public float delayAtPatrolPointMax = 5f;
	private PatrolBehaviorStateEnemy patrolBehaviorState;
	[System.NonSerialized]
	public int patrolPointIndex = 0;
	private float timeToWaitBeforeNextMove = -1f;
	public Transform model;
	public Transform player;
	
	[System.NonSerialized]
	public static bool showFirebutton = false;
	public AnimationClip runAnim;
	public AnimationClip reloadAnim;
	public float attackDist=5; 
	public GameObject muzzelFlash;
	public GameObject muzzelFlashPosition;
	[System.NonSerialized]
	public static float currentHealth;
	
	
	[System.NonSerialized]
	public static bool startEnemiesAttack;
	public bool startAttack;
	public AnimationClip attackAnim;
	public AnimationClip idleAnim;
	public AnimationClip moveAnim;
	public Transform playerForDist;
    [System.NonSerialized]
    public static int enemyActivationDistance = 60;
	
	private Transform _me;
 	public Transform enemyForDist;
	/// <summary>
	/// Guards against starting a second InvokeRepeating of Anim while one is already running.
	/// </summary>
	bool isAttackAnimationStart = false; 
	float tempspeed;
	public float localSpeed = 5f;
	public StaticEnemyAI enemyAI;
	
	
	
	// Use this for initialization
	public virtual void Start ()
	{
		// Static, so it is reset here for a new scene play.
		startEnemiesAttack=false;
		// Requires a scene object named exactly "player"; Find returns null otherwise, and the
		// dereference throws.
		player = GameObject.Find("player").transform;
		tempspeed = localSpeed;
		patrolPointIndex = 0;
		patrolBehaviorState = PatrolBehaviorStateEnemy.MovingToNextPatrolPoint;
		PlayRandomWalkAnimation ();
		if (!_me)
			_me = transform;
		
		// The attack clip loops, so Anim keeps finding it playing until it is stopped or replaced.
		model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
		model.animation[idleAnim.name].wrapMode = WrapMode.Once;
	}
	
	
	public virtual void Anim()
	{
		// Once the attack clip has stopped (a death or the next move), the flashes stop, and the
		// next attack starts them again.
		if (!model.animation.IsPlaying(attackAnim.name))
		{
			CancelInvoke("Anim");
			isAttackAnimationStart = false;
			return;
		}
		GameObject muzzelObj = (GameObject)Instantiate(muzzelFlash, muzzelFlashPosition.transform.position, muzzelFlashPosition.transform.rotation);
		// Each flash lives only 0.07 s, shorter than the 0.5 s repeat, so at most one exists at a
		// time.
		Destroy(muzzelObj, 0.07f);
	}
	/// <summary>
	/// Returns early while any dying or hit clip plays, so a dying enemy neither fires nor turns.
	/// </summary>
	public virtual void Attack ()
	{
		
		if (model.animation.IsPlaying("Daying_on_belt"))
			return;
		else if (model.animation.IsPlaying("Daying_on_back"))
			return;
		else if (model.animation.IsPlaying ("MG_Die_on_back"))
			return;
		else if (model.animation.IsPlaying ("hit1"))
			return;
		else if (model.animation.IsPlaying ("Daying_squat"))
			return;
		else if (model.animation.IsPlaying ("Daying_lying"))
			return;
		
		print ("xxxxxxxxxx");
		model.animation.Stop("Run");
		model.animation[attackAnim.name].speed=0.7f;
		model.animation.Play(attackAnim.name);
		if(model.animation.IsPlaying(attackAnim.name) && !isAttackAnimationStart)
		{
			// A repeat delay of 0 means the first flash appears in the same frame.
			InvokeRepeating("Anim",0,0.5f);
			isAttackAnimationStart = true;
		}
		
		model.animation[attackAnim.name].layer = 1;
		
		// Slerp with t = deltaTime*9 turns about 15% of the remaining angle per frame at 60 fps.
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime*9); 
		
		// Keeps only yaw, so height differences to the player do not tilt the model.
		model.eulerAngles = new Vector3(0,model.eulerAngles.y,0);
	}
	
	
	public virtual void PlayRandomWalkAnimation()
	{
		animation[runAnim.name].layer = 4;
		animation.CrossFade (patrolWalkAnimationList [Random.Range (0, patrolWalkAnimationList.GetLength (0))].name, 0.2f, PlayMode.StopAll);
	}
	
	/// <summary>
	/// Fetches the AI component on every arrival and enables it, so the enemy fights at each stop.
	/// </summary>
	public virtual void PlayRandomIdleAnimation2()
	{
		enemyAI = (StaticEnemyAI)GetComponent (typeof(StaticEnemyAI));
		enemyAI.enabled = true;
		model.animation.Stop (runAnim.name);
		// Consumes the move signal on arrival, so this stop waits for a new one while every enemy
		// that was waiting has already moved on.
		destroyGranadenew.moveEnemyForward = false;
		
	}
	
	public virtual void PlayRandomCrouchAnimation()
	{
		animation.CrossFade (moveAnim.name, 0.2f, PlayMode.StopAll);
	}
	
	
	public virtual Vector3 GetCurrentDestination ()
	{
		return patrolPoints [patrolPointIndex].position;
	}
	
	public virtual void ChooseNextDestination ()
	{
		
		patrolPointIndex++;
		if (patrolPointIndex >= patrolPoints.GetLength (0))
			patrolPointIndex = 0;
	}
	
	public virtual void UpdateMovingToNextPatrolPoint ()
	{
		
		Vector3 currentDestination = GetCurrentDestination ();
		transform.forward = currentDestination - transform.position;
		transform.Translate (Vector3.forward * patrolWalkSpeed * Time.deltaTime);
		if ((GetCurrentDestination() - this.transform.position).magnitude < 0.5f) {
			// Fixed at 3 seconds, but the wait ends on the move signal, not on this timer.
			timeToWaitBeforeNextMove = 3;
			patrolBehaviorState = PatrolBehaviorStateEnemy.WaitingForNextMove;
			PlayRandomIdleAnimation2 ();
		}
	}
	
	
	public virtual void UpdateWaitingForNextMove ()
	{
		// Every waiting enemy checks the same static flag, so one signal moves all of them on
		// together.
		if (destroyGranadenew.moveEnemyForward) {
			ChooseNextDestination ();
			patrolBehaviorState = PatrolBehaviorStateEnemy.MovingToNextPatrolPoint;
			PlayRandomCrouchAnimation ();
		}
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if (patrolBehaviorState == PatrolBehaviorStateEnemy.MovingToNextPatrolPoint) {
			
			
			UpdateMovingToNextPatrolPoint();
		} else if (patrolBehaviorState == PatrolBehaviorStateEnemy.WaitingForNextMove) {
			UpdateWaitingForNextMove();
			
		}
	}
}
