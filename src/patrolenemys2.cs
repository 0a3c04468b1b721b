using UnityEngine;

public enum PatrolBehaviorStateEnemy
{
	MovingToNextPatrolPoint = 0,
	WaitingForNextMove = 1,
}

[System.Serializable]
/// A simple patrolling behavior for characters that walk.
///
/// Make sure you assign the patrol points and animations in the inspector.
public class patrolenemys2 : MonoBehaviour {
	private float Distance;
	/// A list of transforms defining where you can go while patrolling.
	public Transform[] patrolPoints;
	
	private float patrolWalkSpeed=4.0f;
	
	/// Animation clips that should be played randomly while walking.
	public AnimationClip[] patrolWalkAnimationList;
	
	/// Animation clips that should be played randomly while idling.
	public AnimationClip[] patrolIdleAnimationList;
	public AnimationClip[] patrolCrouchAnimationList;
	
	
	/// Range of random delay when arriving at a patrol point.
	public float delayAtPatrolPointMin = 2.0f;
	public float delayAtPatrolPointMax = 5.0f;
				
	/// The current behavior state of the patrol character.
	private PatrolBehaviorStateEnemy patrolBehaviorState;
	
	/// Index of the currently chosen patroll point.
	public int patrolPointIndex;
	public static int enemyActivationDistance = 60;

	
	/// The time to wait before starting the next move.
	private float timeToWaitBeforeNextMove;
	
	/// The character to control.
	public Transform model;
	public Transform player;
	public static bool showFirebutton;
	
	public AnimationClip runAnim;
	public AnimationClip reloadAnim;
	
	public float attackDist = 5.0f;
	public GameObject muzzelFlash;
	public GameObject muzzelFlashPosition;
	public static float currentHealth;
	public static bool startEnemiesAttack;
	public bool startAttack = false;
	public AnimationClip attackAnim;
	public AnimationClip idleAnim;
	public AnimationClip moveAnim;
	public Transform playerForDist;
	private Transform _me;
	
	public Transform enemyForDist;
	private bool isAttackAnimationStart;
	private float tempspeed;
	public float localSpeed = 5.0f;
	
	public StaticEnemyAI enemyAI;
	
	public virtual void Start(){
		startEnemiesAttack=false;
	 	player = GameObject.Find("player").transform;
		
		tempspeed=localSpeed;
		
		patrolPointIndex = 0;
		patrolBehaviorState = PatrolBehaviorStateEnemy.MovingToNextPatrolPoint;
		PlayRandomWalkAnimation();
		if (!_me)
		  _me = this.transform;	
		
		model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
		model.animation[idleAnim.name].wrapMode = WrapMode.Once;
		
	}
	
	public virtual void Anim(){
		// Once the attack clip has stopped, the flashes stop, and the next attack starts them again.
		if (!model.animation.IsPlaying(attackAnim.name))
		{
			CancelInvoke("Anim");
			isAttackAnimationStart = false;
			return;
		}
		// Each shot spawns a flash at the muzzle point and removes it 0.07 seconds later.
		GameObject instantiateTransform = (GameObject)Instantiate (muzzelFlash, muzzelFlashPosition.transform.position, muzzelFlashPosition.transform.rotation);
		Destroy (instantiateTransform.gameObject, 0.07f);
	}
	
	public virtual void Attack(){
// While a death or hit clip plays the enemy neither fires nor turns toward the player.
if (model.animation.IsPlaying ("Daying_on_belt") || model.animation.IsPlaying ("Daying_on_back") || 
			model.animation.IsPlaying ("MG_Die_on_back") ||  model.animation.IsPlaying ("hit1") || 
			model.animation.IsPlaying ("Daying_squat") || model.animation.IsPlaying ("Daying_lying")) {
			
			return;
		}		
		print("xxxxxxxxxx");
	model.animation.Stop("Run");
	model.animation[attackAnim.name].speed=0.7f;
	model.animation.Play(attackAnim.name);
		// The flag keeps InvokeRepeating from being registered again each frame; Anim cancels it
		// once the attack clip stops.
		if(model.animation.IsPlaying(attackAnim.name) && !isAttackAnimationStart){
			InvokeRepeating("Anim", 0, 0.5f);
			isAttackAnimationStart = true;
		}

		// Layer 1 lets the attack clip override clips on layer 0.
		model.animation[attackAnim.name].layer = 1;
		// Slerp by deltaTime*9 turns a fraction of the remaining angle each frame, so the turn
		// eases in rather than snapping.
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation (player.position - model.position), Time.deltaTime *9); 
		// Pitch and roll are zeroed so the enemy stays upright when the player is higher or lower.
		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
	}
	
	/// Start walking to the current patroll point.
	public virtual void PlayRandomWalkAnimation ()
	{
		animation[runAnim.name].layer = 4;
		// Throws if patrolWalkAnimationList is empty, since Random.Range(0, 0) returns 0.
		GetComponent<Animation>().CrossFade(patrolWalkAnimationList[Random.Range(0, patrolWalkAnimationList.GetLength(0))].name, 0.2f,PlayMode.StopAll);
	}
	
	public virtual void PlayRandomIdleAnimation2 ()
	{
		// Handing over to StaticEnemyAI at the stop point is what starts combat; patrol movement
		// stays in the waiting state.
		enemyAI=GetComponent<StaticEnemyAI>();
		enemyAI.enabled=true;
		model.animation.Stop(runAnim.name);
		// Clears the shared go-ahead flag on arrival, so this waypoint needs a fresh signal while
		// every enemy that was waiting has already moved on.
		destroyGranadenew.moveEnemyForward2=false;
	}
	
	public virtual void PlayRandomCrouchAnimation (){
		GetComponent<Animation>().CrossFade(moveAnim.name, 0.2f,PlayMode.StopAll);
	
	}
	
	/// Get the position of current patroll point, so we know where to go.
	public virtual Vector3 GetCurrentDestination (){
		return patrolPoints[patrolPointIndex].position;
	}
	
	/// Choose the next patroll point, so we go there.
	public virtual void ChooseNextDestination ()
	{
		patrolPointIndex += 1;
		// Wraps to the first point, so patrolling loops; with no points, GetCurrentDestination
		// throws.
		if (patrolPointIndex >= patrolPoints.GetLength(0))
			patrolPointIndex = 0;
		
		return;
	}
	
	/// Actually moving to the next patrol point.
	public virtual void UpdateMovingToNextPatrolPoint ()
	{
		Vector3 vec = GetCurrentDestination();
		// Facing the destination each frame makes Translate along local forward head straight at
		// it.
		transform.forward = vec  - transform.position;
		
		transform.Translate(Vector3.forward * patrolWalkSpeed * Time.deltaTime);
	
		// 0.5 is the arrival radius; at 4 units per second and 60 fps a step is about 0.07, so the
		// point cannot be skipped.
		if((GetCurrentDestination() - this.transform.position).magnitude < 0.5f) 
			{timeToWaitBeforeNextMove = 3;
			patrolBehaviorState = PatrolBehaviorStateEnemy.WaitingForNextMove;
			PlayRandomIdleAnimation2();
			}
	}
	
	/// Waiting for next move.
	public virtual void UpdateWaitingForNextMove ()
	{
	
	// Waits until destroyGranadenew.moveEnemyForward2 becomes true; timeToWaitBeforeNextMove is
	// not read here.
	if(destroyGranadenew.moveEnemyForward2){
		ChooseNextDestination();
		patrolBehaviorState = PatrolBehaviorStateEnemy.MovingToNextPatrolPoint;
		PlayRandomCrouchAnimation();		
		}
	}
		public virtual void Update ()
	{
		if (patrolBehaviorState == PatrolBehaviorStateEnemy.MovingToNextPatrolPoint)
			UpdateMovingToNextPatrolPoint();
		else if (patrolBehaviorState == PatrolBehaviorStateEnemy.WaitingForNextMove)
		{   
			UpdateWaitingForNextMove();
		}
		}
}
