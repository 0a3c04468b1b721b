/*
 * Drives the player through patrol points with a two-state machine run from Update: it walks
 * toward the current point, and on arrival it switches to waiting and plays an idle aim clip. One
 * second later showbools raises static flags on GameController and the enemy classes that turn on
 * combat. The wait ends only when enemys.enemyactivestatus becomes true; the method then advances
 * the static patrolPointIndex, clears the combat flags and counters and starts the next move.
 * OnGUI reads that same index to pick the checkpoint-cleared message, and at index 4 it freezes
 * the game, saves progress to PlayerPrefs and shows the mission panel.
 */
using UnityEngine;

[System.Serializable]
public class patrolBehavior_player2 : MonoBehaviour
{
	
	public Transform cam;
	private float Distance;
	/// <summary>
	/// Visited in array order and wrapped to 0 after the last entry; it must hold at least one
	/// point, because GetCurrentDestination indexes it directly.
	/// </summary>
	public Transform[] patrolPoints;
	/// <summary>
	/// Units per second for Translate; Update sets it to 8 whenever the index is 0, 1, 3 or 4, so
	/// the inspector value only holds at index 2 or above 4.
	/// </summary>
	public float patrolWalkSpeed = 4f;
	public AnimationClip[] patrolWalkAnimationList;
	public AnimationClip[] patrolIdleAnimationList;
	public AnimationClip[] patrolCrouchAnimationList;
	public float delayAtPatrolPointMin = 2f;
	public float delayAtPatrolPointMax = 5f;
	private PatrolBehaviorState patrolBehaviorState;
	[System.NonSerialized]
	public static int patrolPointIndex = 0;
	/// <summary>
	/// Set to a random delay on arrival and counted down while waiting; the wait itself ends on
	/// enemys.enemyactivestatus, not on this reaching zero.
	/// </summary>
	private float timeToWaitBeforeNextMove = -1f;
	public Transform player;
	public enemys enemyobj;
	[System.NonSerialized]
	public static bool showFirebutton = false;
	public AnimationClip runAnim;
	public AnimationClip takeAnim;
	public AudioClip playermovingOnSound;
	/// <summary>
	/// Incremented each time the player leaves a stop, so the first move after Start is 1;
	/// PlayRandomCrouchAnimation maps it to a clip.
	/// </summary>
	int moveCount;
	public GameObject cam1;
	public GameObject cam2;
	/// <summary>
	/// True from showbools until the next move; Update lerps the field of view toward 25 while it
	/// is true and back toward 60 once it is false.
	/// </summary>
	bool isZoomed;
	public GUISkin fireb;
	public Texture CheckPostClear;
	public GUISkin guiSkin;
	public Texture BaseCleared;
	public GameObject circlebound;
	public GameObject circlebound2;
	public GameObject circlebound3;
	public GameObject circlebound4;
	public GameObject circlebound5;
	public GameObject circlebound6;
	public GameObject circlebound7;
	public GameObject circlebound8;
	public GameObject circlebound9;
	public GameObject circlebound10;
	public GameObject enemies1;
	public Texture baseclearText;
	
	/// <summary>
	/// Normal and enlarged button rectangles, built once in Start from the screen size; OnGUI swaps
	/// in the enlarged one while the pointer is over the normal one.
	/// </summary>
	Rect smallmenuRect;
	Rect bigmenuRect;
	Rect smallrestartRect;
	Rect bigrestartRect;
	Rect smallnextRect;
	Rect bignextRect;
	
	public GameObject MEP_F_Isle_top; 
	public GameObject car;
	public GameObject heliEnemy1;
	public GameObject heliEnemy2;
	
	/// <summary>
	/// Latch that lets the final-checkpoint branch request the level-clear ad only once, even
	/// though OnGUI runs that branch on every GUI event.
	/// </summary>
	bool AdsEnd = true;
	bool showtext;
	public GameObject missionclearPanel;

	/// <summary>
	/// Int Random.Range excludes its upper bound, so the index runs from 0 to Length-1; the list
	/// needs at least one clip.
	/// </summary>
	public virtual void PlayRandomWalkAnimation()
	{
		animation[runAnim.name].layer = 4;
		animation.CrossFade (patrolWalkAnimationList [Random.Range (0, patrolWalkAnimationList.GetLength (0))].name, 0.2f, PlayMode.StopAll);
		animation ["Run_Forward_Aim"].speed = 1.5f;
		Invoke ("setactivetrueEnemies", 0.5f);
	}
	public virtual void setactivetrueEnemies ()
	{
		
	}
	/// <summary>
	/// Called on arrival; it resets enemys.enemycount, crossfades to the aim idle and hands control
	/// to the player one second later through showbools.
	/// </summary>
	public virtual void PlayRandomIdleAnimation2()
	{
		animation.Stop (runAnim.name);
		enemys.enemycount = 0;
		animation.CrossFade ("Standing_Aim_Idle", 0.1f, PlayMode.StopAll);
		Invoke ("showbools", 1f);
	}
	public virtual void playfists()
	{
		// Layer 12 sits above the run clip's layer 4, so the melee clip takes blending priority
		// over running.
		animation["Mele_1__with_weapon_"].layer = 12;
		animation.CrossFade("Mele_1__with_weapon_", 0.1f, PlayMode.StopAll);
	}
	/// <summary>
	/// Turns combat on for this stop: zoom, fire, crosshair, sniper and grenade buttons, and the
	/// attack flags of the enemy scripts. UpdateWaitingForNextMove clears them again when the
	/// player moves on.
	/// </summary>
	public virtual void showbools() 
	{
		
		isZoomed = true;
		GameController.dontzoomsecondcam = false;
		GameController.showfirebtn=true;
		GameController.showcrossAir=true;
		GameController.showSniperButton=true;
		StaticEnemyAI.startEnemyAttack = true;
		Rifle_GroundEnemy.startEnemyPlayerAttack = true;
		wallhiddenenemies.startWallEnemyAttack = true;
		throwgranadenew.showGrenadeBtn = true;
		GameController.gamepaused=false;
		GameController.hideBullets = false;
		// Only the first stop, index 0, activates the two helicopters.
		if(patrolPointIndex == 0){
			heliEnemy1.SetActive(true);
			heliEnemy2.SetActive(true);
		}
		// The objective text appears half a second after the combat UI.
		Invoke ("showtexttrue",0.5f);
	}
	public virtual void showtexttrue()
	{
		showtext = true;
		CancelInvoke ("showtexttrue");
	}
	/// <summary>
	/// Chooses a clip by moveCount: 1, 2 and 6 crouch, while 3 to 5 and 7 to 9 run, all at 1.5x
	/// speed. Any other value leaves the current clip playing. It also clears isZoomed so the view
	/// widens while moving.
	/// </summary>
	public virtual void PlayRandomCrouchAnimation()
	{
		isZoomed = false;
		GameController.dontzoomsecondcam = false;
		audio.PlayOneShot (playermovingOnSound);
		if (moveCount == 1) {
			animation.CrossFade ("Crouch_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation ["Crouch_Forward_Aim"].speed = 1.5f;
		}
		if (moveCount == 2) {
			animation.CrossFade ("Crouch_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation ["Crouch_Forward_Aim"].speed = 1.5f;
		}
		if (moveCount == 3) {
			animation.CrossFade ("Run_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation ["Run_Forward_Aim"].speed = 1.5f;
		}
		if (moveCount == 4) {
			print (patrolWalkSpeed);
			animation.CrossFade ("Run_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation ["Run_Forward_Aim"].speed = 1.5f;
		}
		if (moveCount == 5) {
			animation.CrossFade ("Run_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation ["Run_Forward_Aim"].speed = 1.5f;
		}
		
		if (moveCount == 6) {
			animation.CrossFade ("Crouch_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation ["Crouch_Forward_Aim"].speed = 1.5f;
		}
		if (moveCount == 7) {
			animation.CrossFade ("Run_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation ["Run_Forward_Aim"].speed = 1.5f;
		}
		if (moveCount == 8) {
			animation.CrossFade ("Run_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation ["Run_Forward_Aim"].speed = 1.5f;
		}
		if (moveCount == 9) {
			animation.CrossFade ("Run_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation ["Run_Forward_Aim"].speed = 1.5f;
		}
		
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		// Needed because the static index would otherwise keep the checkpoint reached in the
		// previous play of the scene.
		patrolPointIndex = 0;
		// The final checkpoint sets timeScale to 0, so a reload has to restore normal time.
		Time.timeScale = 1;
		MEP_F_Isle_top.SetActive (false);
		Destroy (car,2);
		// Font size is 4% of screen width, for example 51 px on a 1280 px screen (1280 * 0.04 =
		// 51.2, truncated).
		fireb.customStyles[2].fontSize=(int)(Screen.width*0.04f);
		fireb.customStyles[3].fontSize=(int)(Screen.width*0.04f);
		fireb.customStyles[4].fontSize=(int)(Screen.width*0.04f);
		fireb.customStyles[5].fontSize=(int)(Screen.width*0.04f);
		fireb.customStyles[25].fontSize=(int)(Screen.width*0.04f);
		patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
		timeToWaitBeforeNextMove = -1f;
		PlayRandomWalkAnimation ();
		GameController.showfirebtn = false;
		isZoomed = false;
		GameController.showcrossAir=false;
		GameController.showSniperButton=false;
		showtext = false;
		// Heights are a third of the width: on a 1200 px screen the small menu button is 240 by 80
		// and the enlarged one 264 by 88.
		smallmenuRect = new Rect(Screen.width *0.4f, Screen.height*0.45f, Screen.width*0.2f, Screen.width*0.2f*1/3);
		bigmenuRect = new Rect(Screen.width *0.395f, Screen.height*0.445f, Screen.width*0.22f, Screen.width*0.22f *1/3);
		smallrestartRect = new Rect(Screen.width *0.1f, Screen.height*0.45f, Screen.width*0.2f, Screen.width*0.2f *1/3);
		bigrestartRect = new Rect(Screen.width *0.095f, Screen.height*0.445f, Screen.width*0.22f, Screen.width*0.22f *1/3);
		smallnextRect = new Rect(Screen.width *0.7f, Screen.height*0.45f, Screen.width*0.2f, Screen.width*0.2f*1/3);
		bignextRect = new Rect(Screen.width *0.695f, Screen.height*0.445f, Screen.width*0.23f, Screen.width*0.23f*1/3);
		AdsEnd =true;
	}
	public virtual Vector3 GetCurrentDestination ()
	{
		return patrolPoints [patrolPointIndex].position;
	}
	
	/// <summary>
	/// Wraps after the last point: with 5 points, index 4 becomes 5 and then 0.
	/// </summary>
	public virtual void ChooseNextDestination ()
	{
		patrolPointIndex++;
		if (patrolPointIndex >= patrolPoints.GetLength (0))
			patrolPointIndex = 0;
	}
	
	/// <summary>
	/// Each frame it faces the destination and steps along local forward. At 8 units per second and
	/// 60 fps a step is about 0.13, well under the 1.0 span of the 0.5 arrival radius, so the point
	/// is not stepped over.
	/// </summary>
	public virtual void UpdateMovingToNextPatrolPoint ()
	{
		
		Vector3 currentDestination = GetCurrentDestination ();
		// The facing vector keeps the height difference, so the player also moves vertically
		// toward the point.
		transform.forward = currentDestination - transform.position;
		transform.Translate (Vector3.forward * patrolWalkSpeed * Time.deltaTime);
		if ((GetCurrentDestination() - this.transform.position).magnitude < 0.5f) {

			timeToWaitBeforeNextMove = Random.Range (delayAtPatrolPointMin, delayAtPatrolPointMax);
			patrolBehaviorState = PatrolBehaviorState.WaitingForNextMove;
			PlayRandomIdleAnimation2 ();
		}

		
	}
	
	public virtual void UpdateWaitingForNextMove ()
	{
		timeToWaitBeforeNextMove -= Time.deltaTime;
		// Runs once per signal, because the flag is cleared inside; until then the player stays at
		// this stop.
		if (enemys.enemyactivestatus) {
				ChooseNextDestination ();
				patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
				moveCount++;
				PlayRandomCrouchAnimation ();
				GameController.showfirebtn = false;
				GameController.showcrossAir = false;
				enemys.enemyactivestatus = false;
						Rifle_GroundEnemy.startEnemyPlayerAttack = false;
						StaticEnemyAI.startEnemyAttack = false;
				GameController.gamepaused=true;
				GameController.showSniperButton=false;
				throwgranadenew.showGrenadeBtn=false;
				destroyGranadenew.moveEnemyForward = false;
				destroyGranadenew.moveEnemyForward2 = false;
				throwgranadenew.isgrenade = false;
				// Per-stop kill counters on firebutton start again from zero for the next stop.
				firebutton.countenemy=0;
				firebutton.countenemynumber=0;
				firebutton.countenemynumb=0;
				firebutton.countrifleenemy2=0;
				firebutton.countrifleenemy3=0;
				firebutton.countrifleenemy4=0;
				firebutton.countgunenemy2=0;
				firebutton.countgunenemy3=0;
				firebutton.countgunenemy4=0;
		}
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		
		// Mathf.Lerp with t = deltaTime*4 closes about 6.7% of the remaining gap per frame at 60
		// fps; t above 1 clamps, so it never overshoots.
		if(isZoomed && !GameController.dontzoomsecondcam && !GameController.zoom)
		{
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView,25,Time.deltaTime*4);
		}else if(!isZoomed && !GameController.dontzoomsecondcam)
		{
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView,60,Time.deltaTime*4);
		}
		
		if (patrolPointIndex == 0)
			patrolWalkSpeed = 8f;
		if (patrolPointIndex == 1)
			patrolWalkSpeed = 8f;
		if (patrolPointIndex == 3)
			patrolWalkSpeed = 8f;
		if (patrolPointIndex == 4)
			patrolWalkSpeed = 8f;
		
		Distance = Vector3.Distance(cam.position, transform.position);
		// Exactly one state handler runs per frame, so arrival and departure cannot happen in the
		// same frame.
		if (patrolBehaviorState == PatrolBehaviorState.MovingToNextPatrolPoint) {

			UpdateMovingToNextPatrolPoint();
		} else if (patrolBehaviorState == PatrolBehaviorState.WaitingForNextMove) {
			UpdateWaitingForNextMove();

		}
		
	}
	public virtual void LateUpdate(){	
		if (Application.loadedLevelName == "scene2"){
            this.transform.position = new Vector3(this.transform.position.x,this.transform.position.y, this.transform.position.z);
		}else if(Application.loadedLevelName == "scene3"){
			// Runs after Update's Translate, so in scene3 the height is pinned to -9.5 whatever
			// vertical motion the move added.
			this.transform.position = new Vector3(this.transform.position.x,-9.5f, this.transform.position.z);
		}
	    
	}
	/// <summary>
	/// OnGUI runs several times per frame, once for each GUI event, so every branch below repeats
	/// its state changes on each call while its condition holds.
	/// </summary>
	public virtual void OnGUI ()
	{
		Rect smallnextPostion = smallnextRect;
		Rect smallrestartPosition = smallrestartRect;
		
		Rect smallmenuPosition = smallmenuRect;
	
		
		if (smallnextRect.Contains (Event.current.mousePosition)) {
			smallnextPostion = bignextRect;
		}
		if (smallrestartRect.Contains (Event.current.mousePosition)) {
			smallrestartPosition = bigrestartRect;
		}
		if (smallmenuRect.Contains (Event.current.mousePosition)) {
			smallmenuPosition = bigmenuRect;
		}
		if (showtext && !GameController.isPause && !GameController.onlyGameOver && !GameController.hideBullets){
			GUI.Label (new Rect (Screen.width * 0.3f, Screen.height * 0.3f, Screen.width * 0.34f, Screen.height * 0.41f), ("Objective: Kill" + " " + enemys.totalenemies + " enemies"), fireb.customStyles [25]);
			// This schedules a new call on every OnGUI pass, but the first showtextfalse, 1.5 s
			// after the first draw, hides the text and cancels the remaining pending calls.
			Invoke ("showtextfalse",1.5f);
		}
		// Stop 0 cleared: disables rings 1 and 2, hides combat UI and pauses. The image is 80% of
		// screen width with a 540:245 aspect, centered. On a 1000 px wide screen it is 800 by
		// about 363 at x = 100.
		if (enemys.showLevelClearMessage && patrolPointIndex == 0 && GameController.MAX_HEALTH > 0) {
			circlebound.SetActive(false);
			circlebound2.SetActive(false);
			GameController.showfirebtn = false;
			GameController.showSniperButton=false;
			GameController.showcrossAir=false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture (new Rect ((Screen.width - Screen.width * 0.8f) / 2, (Screen.height - Screen.width * 0.8f * 245 / 540) / 2, Screen.width * 0.8f, Screen.width * 0.8f * 245 / 540), CheckPostClear);
			GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.4f, Screen.width * 0.34f, Screen.height * 0.41f),"Good job", fireb.customStyles [2]);
			GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.6f, Screen.width * 0.34f, Screen.height * 0.41f),"Carry on !!!", fireb.customStyles [2]);
		}
		
		// Stops 1 to 3 follow the same pattern: each disables the rings for its own index and the
		// next one, and shows its own two-line message.
		if (enemys.showLevelClearMessage && patrolPointIndex == 1 && GameController.MAX_HEALTH > 0) {
			circlebound2.SetActive(false);
			circlebound3.SetActive(false);
			GameController.showfirebtn = false;
			GameController.showSniperButton=false;
			GameController.showcrossAir=false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture (new Rect ((Screen.width - Screen.width * 0.8f) / 2, (Screen.height - Screen.width * 0.8f * 245 / 540) / 2, Screen.width * 0.8f, Screen.width * 0.8f * 245 / 540), CheckPostClear);
			GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.4f, Screen.width * 0.34f, Screen.height * 0.41f),"That's great", fireb.customStyles [2]);
			GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.6f, Screen.width * 0.34f, Screen.height * 0.41f),"move on !!!", fireb.customStyles [2]);
		}
		
		if (enemys.showLevelClearMessage && patrolPointIndex == 2 && GameController.MAX_HEALTH > 0) {
			circlebound3.SetActive(false);
			circlebound4.SetActive(false);
			GameController.showfirebtn = false;
			GameController.showSniperButton=false;
			GameController.showcrossAir=false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture (new Rect ((Screen.width - Screen.width * 0.8f) / 2, (Screen.height - Screen.width * 0.8f * 245 / 540) / 2, Screen.width * 0.8f, Screen.width * 0.8f * 245 / 540), CheckPostClear);
			GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.4f, Screen.width * 0.34f, Screen.height * 0.41f),"Doing well !!!", fireb.customStyles [2]);
			GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.6f, Screen.width * 0.34f, Screen.height * 0.41f),"go ahead ...", fireb.customStyles [2]);
		}
		
		if (enemys.showLevelClearMessage && patrolPointIndex == 3 && GameController.MAX_HEALTH > 0) {
			circlebound4.SetActive(false);
			circlebound5.SetActive(false);
			GameController.showfirebtn = false;
			GameController.showSniperButton=false;
			GameController.showcrossAir=false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture (new Rect ((Screen.width - Screen.width * 0.8f) / 2, (Screen.height - Screen.width * 0.8f * 245 / 540) / 2, Screen.width * 0.8f, Screen.width * 0.8f * 245 / 540), CheckPostClear);
			GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.4f, Screen.width * 0.34f, Screen.height * 0.41f),"Impressive", fireb.customStyles [2]);
			GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.6f, Screen.width * 0.34f, Screen.height * 0.41f),"Continue ahead !!!", fireb.customStyles [2]);
		}
		
		
		
		// The last checkpoint, like the others, shows nothing once health is gone.
		if (enemys.showLevelClearMessage && patrolPointIndex == 4 && GameController.MAX_HEALTH > 0) {
			// Unlike the earlier stops, this branch ends the level: it sets the level-clear flags
			// and stops time and sound.
			GameController.notshowhealth=true;
			GameController.levelclear=true;
			GameController.showfirebtn = false;
			GameController.showSniperButton=false;
			GameController.showcrossAir=false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			// With timeScale 0, deltaTime is 0, so Update's movement and lerps halt while OnGUI
			// keeps drawing.
			Time.timeScale = 0;
			AudioListener.volume = 0;
			if(AdsEnd){
				GameController.levelclearAd = true;
				AdsEnd = false;
			}
			// These writes and saves repeat on every OnGUI pass while the branch holds, storing
			// the same values each time.
			PlayerPrefs.SetString ("healthGained", "False");
			PlayerPrefs.Save ();
			PlayerPrefs.SetString ("Level2Clear", "True");
			PlayerPrefs.Save ();
			PlayerPrefs.SetInt ("score", GameController.score);
			PlayerPrefs.Save ();
			PlayerPrefs.SetInt ("bestScore1+2", GameController.bestScore);
			PlayerPrefs.Save ();
			missionclearPanel.SetActive (true);
		}
	}
	public virtual void showtextfalse()
	{
		showtext=false;
		CancelInvoke ("showtextfalse");
	}
	
	
	
	/// <summary>
	/// Shows Android's large spinning activity indicator.
	/// </summary>
	public virtual void Load ()
	{
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
		
	}
	
	/// <summary>
	/// Restores timeScale first because the final checkpoint left it at 0; the lines after
	/// LoadLevel still run in this call.
	/// </summary>
	public virtual void clear_menuftn ()
	{
		
		Time.timeScale=1;
		Application.LoadLevel ("MainMenu");
		PlayerPrefs.SetInt ("score", GameController.score);
		PlayerPrefs.Save ();
		MainMenu.level_window = true;
	}
	
	/// <summary>
	/// Saves the score, then reloads the current scene by name.
	/// </summary>
	public virtual void clear_replayftn ()
	{
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("score", GameController.score);
		PlayerPrefs.Save ();
		Application.LoadLevel (Application.loadedLevelName);
	}
	
	/// <summary>
	/// Loads the scene with the next build index after the current one.
	/// </summary>
	public virtual void clear_nextftn ()
	{
		Time.timeScale=1;
		Application.LoadLevel (Application.loadedLevel+1); 
	}

}
