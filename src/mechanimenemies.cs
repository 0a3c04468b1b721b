/*
 * Drives an enemy that chases the player with Rigidbody movement while farther than attackDist,
 * then stops, faces the player and, once the shared attack flag is up, fires on a 0.5 second
 * repeat through Anim. Update picks chase or attack every frame. Anim spawns a short-lived muzzle
 * flash and raycasts toward the player. A hit on a collider tagged "player" lowers
 * GameController.MAX_HEALTH by an amount chosen by the loaded scene. Start must run first so the
 * speed and constraints it saves exist.
 */
using UnityEngine;

[System.Serializable]
public class mechanimenemies: MonoBehaviour
{
public Transform player;
public Transform target;
public Transform model;
public GameObject muzzelFlash;
public GameObject muzzelFlashPosition;
public AudioClip enemyFootStep;
public AudioClip enemyAttack1;
public AudioClip enemyAttack2;

/// <summary>
/// The speed from Start, used to restore localSpeed after the attack branch sets it to 0.
/// </summary>
private float tempspeed;
/// <summary>
/// The constraints from Start, given back when the player leaves range.
/// </summary>
private RigidbodyConstraints tempconstraints;
public float localSpeed = 9;

private bool isEnemyHit;
private bool isEnemyRun;
[System.NonSerialized]
public static bool isEnemyHitPlayer;
/// <summary>
/// Stops InvokeRepeating from being scheduled again on every in-range frame. It is cleared together
/// with CancelInvoke.
/// </summary>
private bool isAttackAnimationStart;
private float damage= 0.5f;
public float attackDist = 5;
[System.NonSerialized]
public static float currentHealth;
[System.NonSerialized]
public static bool startEnemyPlayerAttack;
/// <summary>
/// The PlayerStatus value sent to the animator while chasing; animationValue1 is the one sent while
/// attacking.
/// </summary>
public int animationValue;
public int animationValue1;

public Animator animator;

private float rayHeight;
    void Start ()
    {
	
	tempspeed = localSpeed;
	tempconstraints = rigidbody.constraints;
	animationValue = 0;
    }
    
    void Update() 
    {
	 if (Vector3.Distance(model.position, player.position) >= attackDist)
        {
            isEnemyHitPlayer = false;
            // Slerp by Time.deltaTime * 9 covers a share of the remaining turn each frame. At 60
            // fps that is about 0.15 of the gap.
            model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
            // Zeroing pitch and roll keeps the model upright when the player stands higher or
            // lower.
            model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);

	    // Turns (0, 0, localSpeed) into world space. With localSpeed 9 and a 0.02 second frame,
	    // the body moves 0.18 units along its facing.
	    Vector3 forward = model.TransformDirection( 0,0 , localSpeed);
		rigidbody.MovePosition (rigidbody.position + forward * Time.deltaTime);
                animator.SetInteger("PlayerStatus",animationValue);
	        if (isEnemyRun != true) 
                {
                    isEnemyRun = true;
                    // The footstep is scheduled only on the first chase frame, because isEnemyRun
                    // stays true afterwards.
                    Invoke("EnemyRun", 0.1f);
	        }
	  }
	  
         if (Vector3.Distance(model.position, player.position) <= attackDist) 
        {
		localSpeed = 0;
		Attack();
		// Freezing every axis pins the body while attacking; the else branch gives back the
		// constraints from Start.
		rigidbody.constraints = (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
	}  
	else
	{
		localSpeed = tempspeed;
		rigidbody.constraints = tempconstraints;
		// Out of range the shots stop, and the next attack starts them again.
		CancelInvoke("Anim");
		isAttackAnimationStart = false;
	}
	
    }
    
    
     void  Attack ()
      { 
      
          target = GameObject.Find("player").transform;
          
          Vector3 targetDistance = target.position-transform.position;
          // Scaling the offset by 2 does not change the direction LookRotation uses.
          Quaternion rotation = Quaternion.LookRotation(targetDistance*2f) ;
          // Zeroing the quaternion's x and z leaves only its y and w parts, so the enemy turns
          // about the vertical axis without tilting.
          rotation.x = 0;
          rotation.z =0;
          transform.rotation = rotation;
          // Firing starts only when the players raise Rifle_GroundEnemy.startEnemyPlayerAttack,
          // and because the field is static it gates every enemy together.
          if (Rifle_GroundEnemy.startEnemyPlayerAttack) 
          {
              animator.SetInteger("PlayerStatus",animationValue1);
              if (isAttackAnimationStart == false) 
              {
                  // The shot repeats every 0.5 seconds until the player leaves range.
                  InvokeRepeating("Anim", 0f, 0.5f);
                  isAttackAnimationStart = true;
             }
          }
       }
     
     
     
     void EnemyHitPlayer()
    {
         // The integer Range excludes its maximum, so this gives 0 or 1 and each clip plays half
         // the time.
         int numberGen = Random.Range(0, 2);
        if (numberGen == 0)
            audio.PlayOneShot(enemyAttack1, 2.0f);
        else
            audio.PlayOneShot(enemyAttack2, 2.0f);
    } 
     
     void EnemyRun()
     {
        audio.PlayOneShot(enemyFootStep, 5.0f);
     } 
     
     void Anim()
     {
       
	GameObject MuzzelClone = (GameObject)Instantiate(muzzelFlash, muzzelFlashPosition.transform.position, muzzelFlashPosition.transform.rotation);
	    // The flash lasts 0.07 seconds, well under the 0.5 second shot interval, so flashes do not
	    // pile up.
	    Destroy(MuzzelClone, 0.07f);
	    
	    
	    Vector3 direction = player.position - transform.position;
	    RaycastHit hit = new RaycastHit();
              // The ray origin is raised by rayHeight per level, 2 in scene1 and 0.7 in scene2. Any
              // other level keeps the last value, which starts at 0.
              if (Application.loadedLevelName =="scene1") 
                 rayHeight = 2;
              else if (Application.loadedLevelName =="scene2") 
                 rayHeight = 0.7f;
           
	    // With no distance limit, the hit is the first collider along the ray at any range. The
	    // direction is measured from the unraised position.
	    if(Physics.Raycast(transform.position + new Vector3(0,rayHeight,0), direction, out hit))
	    {
               // Damage lands only when nothing else blocks the ray first.
               if(hit.collider.tag =="player")
	       {
	          // Scene3 costs 0.3 per shot, and any other level costs nothing. At two shots a
	          // second, scene1 drains 0.4 per second.
	          if (Application.loadedLevelName =="scene1") 
                     GameController.MAX_HEALTH-=0.2f;
                  else if (Application.loadedLevelName =="scene2") 
                     GameController.MAX_HEALTH-=0.2f; 
                  else if (Application.loadedLevelName =="scene3") 
                     GameController.MAX_HEALTH-=0.3f;  
	          
	          Vector3 incoming =  hit.point - transform.position;    
	          Vector3 reflectvalue = Vector3.Reflect(incoming, hit.normal);
	          // These lines are debug drawing only: the shot and its reflection off the hit
	          // surface. They do not change gameplay.
	          Debug.DrawLine (transform.position, hit.point, Color.red);
	             Debug.DrawRay( hit.point, reflectvalue,Color.green);
               }
            }
} 
    
  	
}
