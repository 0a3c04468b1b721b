    /*
     * Drives an enemy that stands up from a squat when it starts, turns to face the player, shoots
     * while in range and then squats again. Each frame Update turns the model toward the player on
     * the ground plane. While startWallEnemyAttack is set, Update casts a ray toward the player
     * that drains the shared GameController.MAX_HEALTH, and it calls Attack when within
     * attackDist. Attack plays the looping attack clip, starts repeating muzzle flashes through
     * Anim, schedules playsitStandAnim to squat one second later and disables this component,
     * which stops Update. Static fields are shared by every instance, so setting one affects all
     * enemies.
     */
    using UnityEngine;

[System.Serializable]
public class wallhiddenenemies : MonoBehaviour
{
    
  /// <summary>
  /// Looked up by name on model's Animation component; Start, Attack and the squat methods index it
  /// with dieAnim, attackAnim, idleAnim and both squat clips.
  /// </summary>
  public AnimationClip walkAnim;
  public AnimationClip runAnim;
  public AnimationClip pointingGunAnim;
  public AnimationClip idleAnim;
  public AnimationClip attackAnim;
  public AnimationClip dieAnim;
  public AnimationClip fireAnim;
  public AnimationClip fromstandtoSquat;
  public AnimationClip fromsquattoStand;
 
  
  public AudioClip enemyFootStep;
  public AudioClip enemyAttack1;
  public AudioClip enemyAttack2;
  public AudioClip playerHit1;
  public AudioClip playerHit2;
  
  /// <summary>
  /// Replaced in Start by the scene object named player, so any inspector value is overwritten.
  /// </summary>
  public Transform player;
  public Transform model;
 
  /// <summary>
  /// Falls back to this transform in Start; Update measures the out-of-range test from it.
  /// </summary>
  private Transform _me;
  public Transform enemyForDist;
  public Transform playerForDist;
 
  public Transform  checkHitByEnemy;
  
  /// <summary>
  /// Copy of localSpeed taken in Start, restored whenever the enemy is out of range or not
  /// attacking.
  /// </summary>
  float tempspeed;
  public float localSpeed = 5f;
  public float attackDist = 5;
  
  private float time;
  
  float alpha;
 
  bool isEnemyHit=false;
  bool isEnemyRun=false;
  public static bool isEnemyHitPlayer=false;
  
  public bool isDrawBloodTexture;
  
  bool isMachineFire;
  
  /// <summary>
  /// True while the last ray reached a collider tagged player; decides whether an in-range enemy
  /// freezes or keeps its speed.
  /// </summary>
  public bool startAttack=false;
  
  public static bool isAttackAnimationStart=false;
  int stopMiniTankFireing=0;
  
  int countBullets=0;
  
  float nextFire = 0.0f;
   float fireRate = 0.2f;
   public float bulletSpeed = 10.0f;
   
   public Texture bloodTexture;
   
   
  public Transform bullet;
  public GameObject muzzelFlash;
  public GameObject muzzelFlashPosition;
  
  public static   float currentHealth=0;
  /// <summary>
  /// Static gate that this class reads but never sets: raycast damage and Attack do nothing until
  /// it is true.
  /// </summary>
  public static bool startWallEnemyAttack=false;
  
  /// <summary>
  /// Filled in Start by GetComponent on this GameObject; Attack disables it, which stops Update.
  /// </summary>
  public wallhiddenenemies wallhidden;
  
  bool showflashEffect=false;
  
  GameObject bloodEffect;
  public GameObject prefebBlood;
  
  float rayHeight;
  
  
   /// <summary>
   /// Static, shared by all enemies: beyond this many units the rigidbody is frozen and Update does
   /// nothing else.
   /// </summary>
   public static  int enemyActivationDistance=60;
   float damage=.5f;
   
     public virtual void  Start (){
                 // Stands the model up unless it is already dying; layer 11 puts this clip above
                 // the attack clip's layer 1.
                 if (!model.animation.IsPlaying(dieAnim.name))
               {
              model.animation[fromsquattoStand.name].layer = 11; 
              model.animation.Play(fromsquattoStand.name,PlayMode.StopAll);  
                }
                
                
                // GameObject.Find returns null when no object is named player, so the transform
                // access throws.
                player = GameObject.Find("player").transform;
                tempspeed=localSpeed;
                // set me to the transform we are attached to
                // if not set in inspector
                 if (!_me) _me = transform;
     
                 // force the repeating attack animation to wrap
                 // instead of clamp (default)
                 // this means the animation looks nicer in between
                 // attack cycles
                 model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
                 
    model.animation[idleAnim.name].wrapMode = WrapMode.Once;
    
     bloodTexture=(Texture)Resources.Load("damage",typeof(Texture));
             
                wallhidden=(wallhiddenenemies)GetComponent(typeof(wallhiddenenemies));
    }           
     
 
 
   public virtual void Update  (){
            // The ray below starts rayHeight units higher but keeps this direction, so it runs
            // parallel to the line to the player and passes rayHeight above the player's pivot.
            Vector3  directionToTarget= player.position - transform.position;

RaycastHit hit=new RaycastHit();
            
            
    // Uses the model's position, while the later range test uses _me, so the two can disagree if
    // model is offset. Attack is called every frame in range until it disables this component.
    if(Vector3.Distance(model.position,player.position)<=attackDist){
    
                    Attack();
           rigidbody.constraints=RigidbodyConstraints.FreezeAll;
                    }     

    // Damage needs health not yet below zero, no pause and the shared start flag.
    if(GameController.MAX_HEALTH>=0 && !GameController.isPause && startWallEnemyAttack){
                
               // Ray start height depends on the scene. In any other scene rayHeight keeps its
               // previous value, 0 at first.
               if(Application.loadedLevelName=="scene1")            rayHeight=2f;
               else if(Application.loadedLevelName=="scene2")           rayHeight=.7f;
               
               print(rayHeight);
               
            if (Physics.Raycast(transform.position+new Vector3(0,rayHeight,0),directionToTarget, out hit)){
            
                               print(hit.collider.name);
                    
            // Each frame the ray reaches the player takes 0.4 off the shared health in the three
            // named scenes; for example, 10 health lasts 25 frames. In other scenes startAttack is
            // still set but no health is lost.
            if(hit.collider.tag=="player"){
               //for boss level
              if(Application.loadedLevelName=="scene1") GameController.MAX_HEALTH-=.4f;
               else if(Application.loadedLevelName=="scene2")  GameController.MAX_HEALTH-=.4f;
                else if(Application.loadedLevelName=="scene3")  GameController.MAX_HEALTH-=.4f;
                     startAttack=true;
                    
                    // Health falls in steps, so the blood marks the step that takes it to zero or
                    // below; damage stops after that.
                    if(GameController.MAX_HEALTH<=0){
                    
                            bloodEffect =(GameObject) Instantiate(prefebBlood, hit.point, transform.rotation);
                              Destroy(bloodEffect, .8f);
                    }
                }
             else
                startAttack=false;
            
                   // Debug only: draws the ray and its mirror image about the hit normal in the
                   // Scene view.
                   Vector3 p = hit.point - transform.position;
            // calculate the reflected direction
            Vector3 r = Vector3.Reflect(p, hit.normal);
            // draw debug stuff in scene view
         
            Debug.DrawLine(transform.position, hit.point, Color.red);
            Debug.DrawRay(hit.point, r, Color.green);
          }
            }
          
                 // Outside enemyActivationDistance (for example 61 units with the default 60), the
                 // final else freezes the rigidbody and skips turning and attacking.
                 float dist = Vector3.Distance(playerForDist.position, enemyForDist.position);
         
         if (dist <=enemyActivationDistance)
         {
            
             if (model.animation.IsPlaying("Daying_on_belt") || model.animation.IsPlaying("Daying_on_back") || model.animation.IsPlaying("MG_Die_on_back") || model.animation.IsPlaying("MG_Die_on_belt"))
             rigidbody.constraints=RigidbodyConstraints.FreezeAll;
                
             
             if (model.animation.IsPlaying("Daying_on_belt") || model.animation.IsPlaying("Daying_on_back") || model.animation.IsPlaying("MG_Die_on_back") || model.animation.IsPlaying("MG_Die_on_belt"))
             rigidbody.constraints=RigidbodyConstraints.FreezeAll;
             
                 // set my rotation towards the player
         model.rotation=Quaternion.Slerp (model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);

           // Keeps only yaw so the model stays upright when the player is above or below it.
           model.eulerAngles=new Vector3(0,model.eulerAngles.y,0);
           
         
         
              // Out of range and alive: the attack clip stops, speed is restored and EnemyRun is
              // scheduled once; isEnemyRun stays true until Attack clears it.
              if(Vector3.Distance(_me.position, player.position) > attackDist)
                 {
                          if(!model.animation.IsPlaying("Daying_on_belt") && !model.animation.IsPlaying("Daying_on_back") && !model.animation.IsPlaying("MG_Die_on_back") && !model.animation.IsPlaying("MG_Die_on_belt"))
                          {
                         
                          model.animation.Stop(attackAnim.name);
                         
                      localSpeed=tempspeed;
                      isEnemyHitPlayer=false;
                         
                        
                    model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
                  model.eulerAngles=new Vector3(0,model.eulerAngles.y,0);
                 
                    if(!isEnemyRun )
                           {
                                 isEnemyRun=true;
                                   Invoke("EnemyRun",0.5f);
                           
                                   }
                    }
                    
                   
                          }
                else 
                
                
                {
                  // In range: freeze while the ray sees the player; otherwise send the attack clip
                  // to layer -1 and keep normal speed.
                  if(startAttack){
                  localSpeed=0;
                  
                       if(model.animation.IsPlaying("Daying_on_belt") || model.animation.IsPlaying("Daying_on_back") || model.animation.IsPlaying("MG_Die_on_back") || model.animation.IsPlaying("MG_Die_on_belt"))
                          model.animation.Stop(attackAnim.name);

                         
              
              rigidbody.constraints=RigidbodyConstraints.FreezeAll;
             }
                else
                {
                      model.animation[attackAnim.name].layer = -1;
                      localSpeed=tempspeed;
                  }
                   
                }
         }
         else  rigidbody.constraints=RigidbodyConstraints.FreezeAll;
    }
   
 
 
   /// <summary>
   /// Called every 0.5 s by InvokeRepeating from Attack and never cancelled here; once
   /// playsitStandAnim clears showflashEffect it spawns nothing. Each flash lives 0.07 s.
   /// </summary>
   public virtual void  Anim (){
            if(showflashEffect){
             
            GameObject muzzelClone= (GameObject)Instantiate(muzzelFlash, muzzelFlashPosition.transform.position, muzzelFlashPosition.transform.rotation);
          Destroy(muzzelClone,.07f);
                }
    }
 
 
 
    public virtual void Attack()
    {
        
        // No attack while a death clip or the hit1 clip is playing.
        if (model.animation.IsPlaying("Daying_on_belt") || model.animation.IsPlaying("Daying_on_back") || model.animation.IsPlaying("MG_Die_on_back") || model.animation.IsPlaying("MG_Die_on_belt") || model.animation.IsPlaying("hit1"))
            return;
            
            if(startWallEnemyAttack)
            {
        model.animation[attackAnim.name].speed = 0.7f; // this is somewhat specific to this animation
        model.animation.Play(attackAnim.name);
        // Only when Play really started the clip: flashes begin at once, the squat follows after
        // one second and this component is disabled. Otherwise Attack runs again next frame.
        if(model.animation.IsPlaying(attackAnim.name))
        {
        
      
         showflashEffect=true;

         InvokeRepeating("Anim",0,.5f);
       
         Invoke("playsitStandAnim",1);
         
         wallhidden.enabled=false;
        }
      
        // set the OneShot animation's layer to one above the Loop's to make it blend on top
        model.animation[attackAnim.name].layer = 1;

              // set my transform.rotation to rot
        model.rotation=Quaternion.Slerp (model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
        
         model.eulerAngles=new Vector3(0,model.eulerAngles.y,0);
         
         
          isEnemyRun=false;
            
             if(!isEnemyHit)
             isEnemyHit=true;
            }
    }
    
    
    /// <summary>
    /// Invoked one second after Attack and skipped while dieAnim plays; StopAll on layer 10 cuts
    /// every other clip, including the looping attack.
    /// </summary>
    public virtual void playsitStandAnim()
    {
    
    if(!model.animation.IsPlaying(dieAnim.name))
    {
    showflashEffect=false;
    model.animation.Stop(attackAnim.name);
    
     model.animation[fromstandtoSquat.name].layer = 10; 
              model.animation.Play(fromstandtoSquat.name,PlayMode.StopAll);
              
              
    }     
     
     
    }
    
     public virtual void  stopsitAnim (){
     
              model.animation.Stop(fromstandtoSquat.name);  
    }
    
    /// <summary>
    /// Same stand-up as in Start, on layer 11 with StopAll.
    /// </summary>
    public virtual void  standAnim (){
              model.animation[fromsquattoStand.name].layer = 11; 
              model.animation.Play(fromsquattoStand.name,PlayMode.StopAll);  
    }
    
    public virtual void EnemyHitPlayer()
    {
    
   // Random.Range with ints excludes 2, so rand is 0 or 1 and exactly one sound plays, only when
   // the SoundOn preference is the string True.
   int rand = Random.Range(0,2);
            if (rand == 0) if (PlayerPrefs.GetString("SoundOn") == "True") audio.PlayOneShot(enemyAttack1, 0.5F);
            if (rand == 1) if (PlayerPrefs.GetString("SoundOn") == "True") audio.PlayOneShot(enemyAttack2, 0.35F);
            isEnemyHit=false;
            
        }
         public virtual void EnemyRun()
    {
        }
    
    public virtual void PlayerHit()
    {
      // Plays regardless of the SoundOn preference, at volume 2.
      audio.PlayOneShot(playerHit1, 2);
    }
    
    public virtual void ForDrawingBloodTexture()
    {
      
      isDrawBloodTexture =false;
    }
    

}
