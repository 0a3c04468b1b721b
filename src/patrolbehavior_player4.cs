/*
 * Drives a player character along a fixed list of patrol points, one checkpoint at a time: it
 * walks to a point, stops and turns combat on, then waits until the shared
 * enemys.enemyactivestatus flag sends it on. Update runs a two-state machine.
 * UpdateMovingToNextPatrolPoint moves the transform until it is within 0.5 units.
 * PlayRandomIdleAnimation2 then freezes the body and schedules showbools, which raises the HUD and
 * enemy attack flags a second later, and UpdateWaitingForNextMove clears them again, advances the
 * index and picks a run or crouch clip. Most coordination goes through static flags on
 * GameController, enemys and the enemy AI classes, while the static patrolPointIndex selects
 * per-checkpoint speed, facing, scenery and OnGUI messages.
 */
using UnityEngine;
/// <summary>
/// The two phases of the player's checkpoint cycle; Update dispatches on the current value every
/// frame.
/// </summary>
public enum PatrolBehaviorState
{ 
	MovingToNextPatrolPoint,
	WaitingForNextMove
} 

/// <summary>
/// Apart from the nested state machine, the component mostly reads and writes static flags on other
/// classes, so its behaviour depends on those classes resetting them between scenes.
/// </summary>
[System.Serializable] 
public class patrolbehavior_player4 : MonoBehaviour { 
	
	/// <summary>
	/// Used here for its distance to the player and for its CameraPosition component, which
	/// showbools enables at index 5.
	/// </summary>
	public Transform cam ;
	float Distance ;
	/// <summary>
	/// Visited in order, and the index wraps to 0 after the last. At least one point is needed or
	/// GetCurrentDestination indexes an empty array; index 13 and its mission clear are reachable
	/// only with 14 or more points.
	/// </summary>
	public Transform[] patrolPoints; 
	/// <summary>
	/// Units per second. Update sets it to 8 while patrolPointIndex is 0, 1, 3 or 4 and this class
	/// never sets it lower, so the inspector value applies only until the first Update.
	/// </summary>
	public float patrolWalkSpeed = 4.0f; 
	/// <summary>
	/// PlayRandomWalkAnimation picks one entry uniformly, so the list must not be empty.
	/// </summary>
	public AnimationClip[] patrolWalkAnimationList; 
	public AnimationClip[] patrolIdleAnimationList; 
	public AnimationClip[] patrolCrouchAnimationList;
	/// <summary>
	/// Bounds of the random wait drawn on arrival; the float overload of Random.Range can return
	/// either bound.
	/// </summary>
	public float delayAtPatrolPointMin = 2.0f; 
	public float delayAtPatrolPointMax = 5.0f; 
	private PatrolBehaviorState patrolBehaviorState;
	[System.NonSerialized]
	public static int patrolPointIndex;
	private float timeToWaitBeforeNextMove; 
	

	public Transform player;
	
	public enemys enemyobj;
	
	[System.NonSerialized]
	public static bool showFirebutton;
	
	public AnimationClip runAnim;
	public AudioClip playermovingOnSound;
	/// <summary>
	/// Counts departures since this component was created and selects the clip in
	/// PlayRandomCrouchAnimation.
	/// </summary>
	int moveCount;
	
	public GameObject cam1;
	public GameObject cam2;
	/// <summary>
	/// True from showbools until the next departure; Update pulls the main camera's field of view
	/// toward 25 while it is set and toward 60 while it is clear.
	/// </summary>
	bool isZoomed = false;
	
	public GUISkin fireb;
	
	public Texture CheckPostClear;
	
	public GUISkin guiSkin;
	
	public Texture BaseCleared;	
	
	public GameObject circlebound;
	public GameObject circlebound2;
	public GameObject circlebound3;
	public GameObject circlebound4;
	public GameObject circlebound5;
	
	public Texture baseclearText;	
	
	Rect smallmenuRect;
	Rect bigmenuRect;
	
	Rect smallrestartRect;
	Rect bigrestartRect;
	
	Rect smallnextRect;
	Rect bignextRect;
	
	/// <summary>
	/// Lets the index-13 branch raise GameController.levelclearAd once instead of on every OnGUI
	/// call.
	/// </summary>
	bool AdsEnd = true;
	
	/// <summary>
	/// Enables the per-checkpoint turn toward a named soldier in Update. showbools clears it at
	/// indices 5, 6, 8, 10 and 11, and a departure toward 6, 8, 10 or 11 sets it again.
	/// </summary>
	bool rotateplayer = true;

    public GameObject MEP_Shack_06;
    public GameObject Shack_04;
    public GameObject Shack_05a;
    public GameObject Shack_05b;
    public GameObject Shack_05c;
		
	public GameObject showBarrelButton;
	public GameObject firebutton;
	
	/// <summary>
	/// Gates the objective label in OnGUI; showtexttrue sets it and showtextfalse clears it.
	/// </summary>
	bool showtext ;
	
	public GameObject missionclearPanel;
	
	/// <summary>
	/// Start calls this for the first leg. It puts runAnim on layer 4 and crossfades to a random
	/// walk clip over 0.2 s; the int overload of Random.Range excludes the upper bound, so with 3
	/// clips it returns 0, 1 or 2. The Crouch_Forward_Aim state must exist on the Animation
	/// component for the speed line.
	/// </summary>
	public  void PlayRandomWalkAnimation()
	{
		animation[runAnim.name].layer = 4;
		animation.CrossFade(patrolWalkAnimationList[Random.Range(0, patrolWalkAnimationList.GetLength(0))].name, 0.2f, PlayMode.StopAll); 
		animation["Crouch_Forward_Aim"].speed = 1.5f;
	}
	
	/// <summary>
	/// Runs on arrival at a point. Freezing every rigidbody constraint holds the player in place
	/// while waiting, and the departure in UpdateWaitingForNextMove releases them.
	/// enemys.enemycount is reset to 0 at each arrival, and the combat settings come on in
	/// showbools one second later rather than here.
	/// </summary>
	public  void PlayRandomIdleAnimation2()
	{
		transform.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		animation.Stop(runAnim.name); 
		enemys.enemycount = 0;
		
		animation.CrossFade("Standing_Aim_Idle", 0.1f, PlayMode.StopAll); 
		Invoke("showbools",1);
		// The fire button's AudioSource is turned on only in the scene named scene4.
		if(Application.loadedLevelName=="scene4")
			firebutton.GetComponent<AudioSource>().enabled = true;
	}
	
	/// <summary>
	/// Switches the checkpoint into combat: zoom on, fire button, crosshair and sniper button
	/// shown, every enemy attack flag raised and the game unpaused. UpdateWaitingForNextMove clears
	/// the same flags on departure, so a flag added to one should be handled in the other.
	/// </summary>
	public  void showbools()
	{
		isZoomed = true;
		GameController.dontzoomsecondcam =false;
		GameController.showfirebtn = true;
		GameController.showcrossAir = true;	
		GameController.showSniperButton = true;
		StaticEnemyAI.startEnemyAttack = true;
		Rifle_GroundEnemy.startEnemyPlayerAttack = true;
		soldiersAI.startEnemyPlayerAttack = true;
		wallhiddenenemies.startWallEnemyAttack = true;
		GameController.gamepaused = false;
		GameController.hideBullets =false ;
		
		// At these checkpoints the turn toward a soldier in Update stops once combat begins,
		// leaving the player at whatever heading the slerp reached.
		if((patrolPointIndex == 5) || (patrolPointIndex == 6 ) || (patrolPointIndex == 8) || (patrolPointIndex == 10) || (patrolPointIndex == 11))
			rotateplayer = false;	
		
		// Scenery hidden at a checkpoint stays hidden, because nothing in this class turns it back
		// on.
		if(patrolPointIndex == 8)	
			MEP_Shack_06.SetActive(false);	
		
		if(patrolPointIndex == 10)	
			Shack_04.SetActive(false);	
		
		if(patrolPointIndex == 12)
        {	
            Shack_05a.SetActive(false);
            Shack_05b.SetActive(false);
            Shack_05c.SetActive(false);
        }	
		
		if(patrolPointIndex==5)
			((CameraPosition) cam.GetComponent(typeof(CameraPosition))).enabled = true;
		
		// The objective text appears half a second after combat starts, which is 1.5 s after
		// arrival.
		Invoke("showtexttrue",0.5f);
	}
	
	/// <summary>
	/// CancelInvoke drops any other pending call of this method.
	/// </summary>
	public void showtexttrue()
	{
		showtext = true;
		CancelInvoke("showtexttrue");	
	}
	
	/// <summary>
	/// Called on each departure after the index has advanced, so the checks below see the point now
	/// being walked to. Clearing isZoomed lets Update widen the camera back toward 60.
	/// </summary>
	public  void PlayRandomCrouchAnimation()
	{	
		isZoomed = false;
		GameController.dontzoomsecondcam =false;
		audio.PlayOneShot(playermovingOnSound);
		// rotateplayer is set again before legs to 6, 8, 10 and 11, the points that have a soldier
		// to face; index 5 relies on its value from Start.
		if(patrolPointIndex == 6)
		{
			rotateplayer = true;
			print(rotateplayer );
		}
		if(patrolPointIndex == 8)
		{
			rotateplayer = true;
			print(rotateplayer );
		}	
		if(patrolPointIndex == 10)
		{
			rotateplayer = true;
			print(rotateplayer );
		}	
		if(patrolPointIndex == 11)
		{
			rotateplayer = true;
			print(rotateplayer );
		}
		// moveCount picks this leg's clip. Legs 1, 2, 6, 10, 12 and 13 crouch and legs 3, 4, 5, 7,
		// 8, 9 and 11 run, all at 1.5 times normal speed.
		if(moveCount==1)
		{
			animation.CrossFade("Crouch_Forward_Aim", 0.2f, PlayMode.StopAll); 	
			animation["Crouch_Forward_Aim"].speed = 1.5f;
		}
		if(moveCount==2)
		{
			animation.CrossFade("Crouch_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation["Crouch_Forward_Aim"].speed = 1.5f;
		}	
		if(moveCount==3)
		{
			animation.CrossFade("Run_Forward_Aim", 0.2f, PlayMode.StopAll);	
			animation["Run_Forward_Aim"].speed = 1.5f;
		}
		if(moveCount==4)
		{
			print(patrolWalkSpeed);
			animation.CrossFade("Run_Forward_Aim", 0.2f, PlayMode.StopAll);	
			animation["Run_Forward_Aim"].speed = 1.5f;
		}
		if(moveCount==5)
		{
			animation.CrossFade("Run_Forward_Aim", 0.2f, PlayMode.StopAll);	
			animation["Run_Forward_Aim"].speed = 1.5f;
		}
		if(moveCount==6)
		{
			animation.CrossFade("Crouch_Forward_Aim", 0.2f, PlayMode.StopAll);	
			animation["Crouch_Forward_Aim"].speed = 1.5f;
		}
		if(moveCount==7)
		{	
			animation.CrossFade("Run_Forward_Aim", 0.2f, PlayMode.StopAll);	
			animation["Run_Forward_Aim"].speed = 1.5f;
		}
		if(moveCount==8)
		{
			animation.CrossFade("Run_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation["Run_Forward_Aim"].speed = 1.5f;
		}
		if(moveCount==9)
		{
			animation.CrossFade("Run_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation["Run_Forward_Aim"].speed = 1.5f;
		}
		if(moveCount==10)
		{
			animation.CrossFade("Crouch_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation["Crouch_Forward_Aim"].speed = 1.5f;
		}
		if(moveCount==11)
		{
			animation.CrossFade("Run_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation["Run_Forward_Aim"].speed = 1.5f;
		}
		if(moveCount==12)
		{
			animation.CrossFade("Crouch_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation["Crouch_Forward_Aim"].speed = 1.5f;
		}
		if(moveCount==13)
		{	
			animation.CrossFade("Crouch_Forward_Aim", 0.2f, PlayMode.StopAll);	
			animation["Crouch_Forward_Aim"].speed = 1.5f;
		}
	} 	
	
	/// <summary>
	/// Time.timeScale persists across scene loads, so it is set back to 1 here.
	/// </summary>
	void Start () 
	{
		rotateplayer = true;
		patrolPointIndex=0;
		Time.timeScale = 1f;
		
		// Font sizes scale with screen width: 4% of 1920 is 76.8, which the cast truncates to 76.
		fireb.customStyles[2].fontSize= (int) (Screen.width * 0.04f);
		fireb.customStyles[3].fontSize= (int) (Screen.width * 0.04f);
		fireb.customStyles[4].fontSize= (int) (Screen.width * 0.04f);
		fireb.customStyles[5].fontSize= (int) (Screen.width * 0.04f);
		fireb.customStyles[25].fontSize= (int) (Screen.width * 0.04f);
		
		patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
		
		// The first leg starts in the moving state, so the wait value has no role until the first
		// arrival overwrites it.
		timeToWaitBeforeNextMove = -1.0f;
		
		PlayRandomWalkAnimation();
		
		GameController.showfirebtn = false;
		isZoomed  =false;
		GameController.showcrossAir = false;	
		GameController.showSniperButton = false;
		
		showtext =false;
		
		// Each button rect is 20% of screen width wide with a 3:1 shape, and its enlarged variant
		// is 22% wide (23% for next), shifted by half a percent. Multiplication runs left to
		// right, so Screen.width * 0.2f * 1/3 stays a float: on 1920 it is 384 * 1 / 3 = 128, not
		// a zero from an integer 1/3.
		smallmenuRect = new Rect(Screen.width * 0.4f, Screen.height* 0.45f, Screen.width * 0.2f, Screen.width * 0.2f * 1/3);
		bigmenuRect = new Rect(Screen.width * 0.395f, Screen.height* 0.445f, Screen.width * 0.22f, Screen.width * 0.22f * 1/3);
		
		smallrestartRect = new  Rect(Screen.width * 0.1f, Screen.height* 0.45f, Screen.width * 0.2f, Screen.width * 0.2f * 1/3);
		bigrestartRect= new  Rect(Screen.width * 0.095f, Screen.height* 0.445f, Screen.width * 0.22f, Screen.width * 0.22f * 1/3);
		
		smallnextRect =  new Rect(Screen.width * 0.7f, Screen.height* 0.45f, Screen.width * 0.2f, Screen.width * 0.2f * 1/3);
		bignextRect =  new Rect(Screen.width * 0.695f, Screen.height* 0.445f, Screen.width * 0.23f, Screen.width * 0.23f * 1/3);
		
		AdsEnd = true;
	} 
	
	/// <summary>
	/// Reads the target point's live position on each call, so moving that Transform moves the
	/// target.
	/// </summary>
	public  Vector3 GetCurrentDestination() 
	{
		return patrolPoints[patrolPointIndex].position;
	}	
	
	/// <summary>
	/// Advances the shared index with wraparound. With 14 points, 13 becomes 14, which is not below
	/// 14, so it resets to 0.
	/// </summary>
	public void ChooseNextDestination()
	{
		patrolPointIndex++;
		
		if(patrolPointIndex >= patrolPoints.GetLength(0))
		{
			patrolPointIndex  = 0;
		}		
	} 
	
	/// <summary>
	/// Points the transform straight at the target, then Translate moves along local forward, so
	/// each step heads directly toward it, height difference included. At 8 units per second and 60
	/// fps a step is about 0.13 units, well inside the 0.5 arrival radius at ordinary frame rates.
	/// </summary>
	public void UpdateMovingToNextPatrolPoint()
	{	
		Vector3 curDest = GetCurrentDestination();
		transform.forward = curDest - transform.position; 
		transform.Translate(Vector3.forward * patrolWalkSpeed * Time.deltaTime); 
		
		if((GetCurrentDestination() - transform.position).magnitude < 0.5f)
		{ 
			// Draws the wait, for example 3.7 with the default bounds of 2 and 5.
			timeToWaitBeforeNextMove = Random.Range(delayAtPatrolPointMin, delayAtPatrolPointMax); 
			patrolBehaviorState = PatrolBehaviorState.WaitingForNextMove; 
			PlayRandomIdleAnimation2();
		}	
	} 
	
	/// <summary>
	/// Waits for the shared enemys.enemyactivestatus flag. Once it is set, the body is released,
	/// the next point is targeted, the leg's clip starts and the combat HUD and attack flags raised
	/// by showbools come down. Clearing the flag at the end makes each signal trigger a single
	/// departure.
	/// </summary>
	public void UpdateWaitingForNextMove()
	{	
		
		timeToWaitBeforeNextMove -= Time.deltaTime;
		
		if(enemys.enemyactivestatus)
		{	
			transform.rigidbody.constraints = RigidbodyConstraints.None;
			ChooseNextDestination(); 
			patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
			// moveCount counts departures, so it is 1 on the first departure; past 13 no branch in
			// PlayRandomCrouchAnimation matches and the current clip keeps playing.
			moveCount++;
			PlayRandomCrouchAnimation();
			GameController.showfirebtn = false;
			GameController.showcrossAir = false;
			enemys.enemyactivestatus = false;
			Rifle_GroundEnemy.startEnemyPlayerAttack = false;
			soldiersAI.startEnemyPlayerAttack = false;
			StaticEnemyAI.startEnemyAttack = false;
			// GameController.gamepaused stays true while walking and is cleared again by showbools
			// at the next checkpoint.
			GameController.gamepaused = true;
			GameController.showSniperButton = false;
			throwgranadenew.showGrenadeBtn = false;
			destroyGranadenew.moveEnemyForward = false;
			destroyGranadenew.moveEnemyForward2 = false;
			throwgranadenew.isgrenade = false;
		}	
	}
	
	/// <summary>
	/// Each frame adjusts camera zoom, sets speed and facing for the current index, then steps the
	/// state machine. The facing code runs first, so while moving, UpdateMovingToNextPatrolPoint
	/// overwrites the turn; the turn toward a soldier shows only while waiting, until showbools
	/// clears rotateplayer.
	/// </summary>
	public  void Update () 
	{
		if(isZoomed && (GameController.dontzoomsecondcam == false) && (GameController.zoom == false))
		{
			// Lerp with t = deltaTime * 4 closes a fixed share of the gap each frame: at 60 fps t
			// is about 0.067, so from 60 the first frame gives about 57.7 on the way to 25.
			// Neither branch runs while GameController.dontzoomsecondcam is true, and zooming in
			// also requires GameController.zoom to be false.
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView,25, Time.deltaTime*4); 
		}	
		else if(isZoomed == false && (GameController.dontzoomsecondcam == false))
		{
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView ,60, Time.deltaTime*4); 
		}	
		
		if(patrolPointIndex == 0)
			patrolWalkSpeed =8f;
		
		if(patrolPointIndex == 1)
			patrolWalkSpeed =8f;	
		
		if(patrolPointIndex == 3)
			patrolWalkSpeed =8f;	
		
		if(patrolPointIndex == 4)
			patrolWalkSpeed =8f;
		
		// Finds the soldier by name on every frame with GameObject.Find and keeps only the yaw so
		// the player stays upright. If no object has that name, Find returns null and the
		// transform access throws.
		if((patrolPointIndex == 5) && rotateplayer)
		{	
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(GameObject.Find("SoldierColor9").transform.position - transform.position), Time.deltaTime * 9);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		}	
		
		if((patrolPointIndex == 6) && rotateplayer)
		{	
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(GameObject.Find("SoldierColor5").transform.position - transform.position), Time.deltaTime * 9);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		}
		
		if((patrolPointIndex == 8) && rotateplayer)
		{	
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(GameObject.Find("SoldierColor5").transform.position - transform.position), Time.deltaTime * 9);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		}
		
		if((patrolPointIndex == 10) && rotateplayer)
		{	
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(GameObject.Find("SoldierColor16").transform.position - transform.position), Time.deltaTime * 9);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		}	
		
		if((patrolPointIndex == 11) && rotateplayer)
		{	
			transform.rotation = Quaternion.Slerp(transform.rotation,  Quaternion.LookRotation(GameObject.Find("SoldierColor14").transform.position - transform.position), Time.deltaTime * 9);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		}
		
		Distance= Vector3.Distance(cam.position, transform.position);

		if(patrolBehaviorState == PatrolBehaviorState.MovingToNextPatrolPoint)
		{ 
			this.UpdateMovingToNextPatrolPoint(); 
		}	
		else if(patrolBehaviorState == PatrolBehaviorState.WaitingForNextMove)
		{ 
			this.UpdateWaitingForNextMove(); 
		} 
	} 

	void LateUpdate()
	{
		transform.position = new Vector3(transform.position.x, transform.position.y,transform.position.z);
	}	
	
	/// <summary>
	/// Unity calls this once per GUI event, several times a frame, so every flag set inside is
	/// reapplied on each call.
	/// </summary>
	void OnGUI()
	{
		Rect rect ;
		Rect restartrect ;
		Rect menurect ;
		
		// Picks the enlarged variant of each button rect when the pointer is inside the small one.
		if(smallnextRect.Contains(Event.current.mousePosition))
		{	
			rect = bignextRect;
		}	
		else
		{
			rect = smallnextRect;
		}
		
		if(smallrestartRect.Contains(Event.current.mousePosition))
		{
			restartrect = bigrestartRect;
		}	
		else
		{
			restartrect = smallrestartRect;
		}
		
		if(smallmenuRect.Contains(Event.current.mousePosition))
		{	
			menurect = bigmenuRect;
		}	
		else
		{
			menurect = smallmenuRect;
		}	
		
		// Shows the objective while showtext is on and no pause, game-over or hidden-bullet state
		// applies. OnGUI keeps running, so Invoke queues a fresh showtextfalse on each call; the
		// first to fire clears showtext and its CancelInvoke drops the rest.
		if((showtext)&& (GameController.isPause == false) && (GameController.onlyGameOver == false) && (GameController.hideBullets == false))
		{
			GUI.Label(new Rect(Screen.width*0.3f,Screen.height*0.3f,Screen.width*0.34f, Screen.height*0.41f ), "Objective: Kill"+" "+enemys.totalenemies+" enemies" ,fireb.customStyles[25]); 
			Invoke("showtextfalse",1.5f);	
		}	
		
		// Checkpoints 0 to 12 each show praise only while health is above 0, and the final
		// checkpoint's clear needs it too. The else chains only to the index-12 block.
		if((enemys.showLevelClearMessage) && (patrolPointIndex == 0) && (GameController.MAX_HEALTH  > 0))
		{	
			// Each checkpoint block hides the combat HUD and pauses play while
			// enemys.showLevelClearMessage holds; only the two text lines differ from index to
			// index.
			GameController.showfirebtn = false;	
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			// Draws CheckPostClear centred at 80% of screen width with a 540:245 shape. On 1920 by
			// 1080 it is 1536 by about 697, placed at x 192 and y about 192.
			GUI.DrawTexture(new Rect((Screen.width-(Screen.width*0.8f))/2,(Screen.height-(Screen.width*0.8f*245/540))/2,Screen.width*0.8f,Screen.width*0.8f*245/540), CheckPostClear);
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.34f, Screen.height*0.41f ), "Good job" ,fireb.customStyles[2]); 
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.34f, Screen.height*0.41f ), "Carry on !!!" ,fireb.customStyles[2]); 
		}	
		
		if((enemys.showLevelClearMessage) && (patrolPointIndex == 1) && (GameController.MAX_HEALTH  > 0))
		{	
			GameController.showfirebtn = false;	
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture(new Rect((Screen.width-(Screen.width*0.8f))/2,(Screen.height-(Screen.width*0.8f*245/540))/2,Screen.width*0.8f,Screen.width*0.8f*245/540), CheckPostClear);
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.34f, Screen.height*0.41f ), "That's great" ,fireb.customStyles[2]); 
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.34f, Screen.height*0.41f ), "move on !!!" ,fireb.customStyles[2]); 
		}	
		
		if((enemys.showLevelClearMessage) && (patrolPointIndex == 2) && (GameController.MAX_HEALTH  > 0))
		{	
			GameController.showfirebtn = false;	
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture(new Rect((Screen.width-(Screen.width*0.8f))/2,(Screen.height-(Screen.width*0.8f*245/540))/2,Screen.width*0.8f,Screen.width*0.8f*245/540), CheckPostClear);
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.34f, Screen.height*0.41f ), "Doing well !!!" ,fireb.customStyles[2]); 
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.34f, Screen.height*0.41f ), "go ahead ..." ,fireb.customStyles[2]); 
		}	
		
		if((enemys.showLevelClearMessage) && (patrolPointIndex == 3) && (GameController.MAX_HEALTH  > 0))
		{	
			GameController.showfirebtn = false;	
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture(new Rect((Screen.width-(Screen.width*0.8f))/2,(Screen.height-(Screen.width*0.8f*245/540))/2,Screen.width*0.8f,Screen.width*0.8f*245/540), CheckPostClear);
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.34f, Screen.height*0.41f ), "Impressive" ,fireb.customStyles[2]); 
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.34f, Screen.height*0.41f ), "Continue ahead !!!" ,fireb.customStyles[2]); 
		}	
		
		if((enemys.showLevelClearMessage) && (patrolPointIndex == 4) && (GameController.MAX_HEALTH  > 0))
		{	
			GameController.showfirebtn = false;	
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture(new Rect((Screen.width-(Screen.width*0.8f))/2,(Screen.height-(Screen.width*0.8f*245/540))/2,Screen.width*0.8f,Screen.width*0.8f*245/540), CheckPostClear);
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.34f, Screen.height*0.41f ), "Welldone" ,fireb.customStyles[2]); 
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.34f, Screen.height*0.41f ), "go ahead !!!" ,fireb.customStyles[2]); 
		}	
		
		if((enemys.showLevelClearMessage) && (patrolPointIndex == 5) && (GameController.MAX_HEALTH  > 0))
		{	
			GameController.showfirebtn = false;	
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture(new Rect((Screen.width-(Screen.width*0.8f))/2,(Screen.height-(Screen.width*0.8f*245/540))/2,Screen.width*0.8f,Screen.width*0.8f*245/540), CheckPostClear);
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.34f, Screen.height*0.41f ), "That's great" ,fireb.customStyles[2]); 
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.34f, Screen.height*0.41f ), "move on !!!" ,fireb.customStyles[2]);	
		}	
		
		if((enemys.showLevelClearMessage) && (patrolPointIndex == 6) && (GameController.MAX_HEALTH  > 0))
		{	
			GameController.showfirebtn = false;	
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture(new Rect((Screen.width-(Screen.width*0.8f))/2,(Screen.height-(Screen.width*0.8f*245/540))/2,Screen.width*0.8f,Screen.width*0.8f*245/540), CheckPostClear);
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.34f, Screen.height*0.41f ), "Good job" ,fireb.customStyles[2]); 
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.34f, Screen.height*0.41f ), "Carry On !!!" ,fireb.customStyles[2]);
		}
			
		if((enemys.showLevelClearMessage) && (patrolPointIndex == 7) && (GameController.MAX_HEALTH  > 0))
		{	
			GameController.showfirebtn = false;	
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture(new Rect((Screen.width-(Screen.width*0.8f))/2,(Screen.height-(Screen.width*0.8f*245/540))/2,Screen.width*0.8f,Screen.width*0.8f*245/540), CheckPostClear);
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.34f, Screen.height*0.41f ), "Impressive" ,fireb.customStyles[2]); 
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.34f, Screen.height*0.41f ), "Continue ahead !!!" ,fireb.customStyles[2]); 
		}		
		
		if((enemys.showLevelClearMessage) && (patrolPointIndex == 8) && (GameController.MAX_HEALTH  > 0))
		{	
			GameController.showfirebtn = false;	
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture(new Rect((Screen.width-(Screen.width*0.8f))/2,(Screen.height-(Screen.width*0.8f*245/540))/2,Screen.width*0.8f,Screen.width*0.8f*245/540), CheckPostClear);
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.34f, Screen.height*0.41f ), "Impressive" ,fireb.customStyles[2]); 
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.34f, Screen.height*0.41f ), "Continue ahead !!!" ,fireb.customStyles[2]); 
		}		
		
		if((enemys.showLevelClearMessage) && (patrolPointIndex == 9) && (GameController.MAX_HEALTH  > 0))
		{	
			GameController.showfirebtn = false;	
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture(new Rect((Screen.width-(Screen.width*0.8f))/2,(Screen.height-(Screen.width*0.8f*245/540))/2,Screen.width*0.8f,Screen.width*0.8f*245/540), CheckPostClear);
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.34f, Screen.height*0.41f ), "Impressive" ,fireb.customStyles[2]); 
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.34f, Screen.height*0.41f ), "Continue ahead !!!" ,fireb.customStyles[2]); 
		}
		
		if((enemys.showLevelClearMessage) && (patrolPointIndex == 10) && (GameController.MAX_HEALTH  > 0))
		{	
			GameController.showfirebtn = false;	
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture(new Rect((Screen.width-(Screen.width*0.8f))/2,(Screen.height-(Screen.width*0.8f*245/540))/2,Screen.width*0.8f,Screen.width*0.8f*245/540), CheckPostClear);
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.34f, Screen.height*0.41f ), "Impressive" ,fireb.customStyles[2]); 
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.34f, Screen.height*0.41f ), "Continue ahead !!!" ,fireb.customStyles[2]); 
		}		
		
		if((enemys.showLevelClearMessage) && (patrolPointIndex == 11) && (GameController.MAX_HEALTH  > 0))
		{	
			GameController.showfirebtn = false;	
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture(new Rect((Screen.width-(Screen.width*0.8f))/2,(Screen.height-(Screen.width*0.8f*245/540))/2,Screen.width*0.8f,Screen.width*0.8f*245/540), CheckPostClear);
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.34f, Screen.height*0.41f ), "Impressive" ,fireb.customStyles[2]); 
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.34f, Screen.height*0.41f ), "Continue ahead !!!" ,fireb.customStyles[2]); 
		}	
		
		if((enemys.showLevelClearMessage) && (patrolPointIndex == 12) && (GameController.MAX_HEALTH  > 0))
		{	
			GameController.showfirebtn = false;	
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture(new Rect((Screen.width-(Screen.width*0.8f))/2,(Screen.height-(Screen.width*0.8f*245/540))/2,Screen.width*0.8f,Screen.width*0.8f*245/540), CheckPostClear);
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.34f, Screen.height*0.41f ),"Impressive", fireb.customStyles[2]); 
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.34f, Screen.height*0.41f ), "Continue ahead !!!" ,fireb.customStyles[2]); 
		}			
		
		else if((enemys.showLevelClearMessage) && (patrolPointIndex == 13) && (GameController.MAX_HEALTH  > 0))
		{	
			// Index 13 ends the level: level clear is flagged, health is hidden, all audio is
			// muted through AudioListener.volume and the mission clear panel is shown.
			GameController.levelclear = true;
			GameController.notshowhealth = true;
			
			GameController.showfirebtn = false;	
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			AudioListener.volume = 0f;
			
			// AdsEnd is true from Start, so levelclearAd is raised on the first pass only, even
			// though OnGUI repeats this branch every event.
			if(AdsEnd)
			{
				GameController.levelclearAd = true;
				AdsEnd = false;
			}	
			missionclearPanel.SetActive(true);
		}	
	}
	
	/// <summary>
	/// CancelInvoke removes the duplicate calls queued by OnGUI while the label was showing.
	/// </summary>
	public  void showtextfalse()
	{
		showtext = false;
		CancelInvoke("showtextfalse");	
	}	
	
	/// <summary>
	/// Shows the large Android activity indicator through Handheld.
	/// </summary>
	public void Load()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
	}
	
	/// <summary>
	/// Restores normal time and requests the MainMenu scene; the score save under the key score and
	/// the MainMenu.level_window assignment after LoadLevel still run within this call.
	/// </summary>
	public void clear_menuftn()
	{
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
		PlayerPrefs.SetInt("score",GameController.score);
		PlayerPrefs.Save();
		MainMenu.level_window = true;
	}	
	
	/// <summary>
	/// Saves the score, then reloads the current scene by name; Start resets the shared index to 0
	/// on the new load.
	/// </summary>
	public void clear_replayftn()
	{
		Time.timeScale = 1;
		PlayerPrefs.SetInt("score",GameController.score);
		PlayerPrefs.Save();
		Application.LoadLevel(Application.loadedLevelName);
	}	
	
	/// <summary>
	/// Loads the next scene in build order and, unlike the other two buttons, writes no score.
	/// </summary>
	public void clear_nextftn()
	{
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel+1);
	}	
}
