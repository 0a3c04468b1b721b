/*
 * Moves this character through patrolPoints in two alternating states: walking toward the current
 * point, then waiting there until enemys.enemyactivestatus is set outside this class. When it
 * arrives it plays an idle clip and, on delayed calls, turns on the shared combat flags and shows
 * an objective label. When it leaves it clears those flags and the firebutton counters. The static
 * patrolPointIndex is shared by Update (walk speed), LateUpdate (fixed height) and OnGUI
 * (check-post messages). At index 4 OnGUI freezes time, saves progress to PlayerPrefs and offers a
 * map screen whose button loads the next scene.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class PatrolBehavior : MonoBehaviour
{
    public Transform cam;
    /// <summary>
    /// Recomputed every frame in Update as the distance between cam and this object.
    /// </summary>
    private float Distance;
    /// <summary>
    /// Visited in array order; ChooseNextDestination wraps back to 0 after the last entry.
    /// </summary>
    public Transform[] patrolPoints;
    public float patrolWalkSpeed = 4.0f;
    public AnimationClip[] patrolWalkAnimationList;
    public AnimationClip[] patrolIdleAnimationList;
	public AnimationClip[] patrolCrouchAnimationList;
    public float delayAtPatrolPointMin = 2.0f;
    public float delayAtPatrolPointMax = 5.0f;
    private PatrolBehaviorState patrolBehaviorState;
    /// <summary>
    /// Static, so other classes can read it and it keeps its value across scene loads; Start resets
    /// it to 0.
    /// </summary>
    [System.NonSerialized] public static int patrolPointIndex;
		private float timeToWaitBeforeNextMove;
		public Transform player;
		 [System.NonSerialized] public static bool showFirebutton;
		public AnimationClip runAnim;
		public AnimationClip takeAnim;
		public AudioClip playermovingOnSound;
		/// <summary>
		/// Counts departures and selects the clip in PlayRandomCrouchAnimation; only the values 1
		/// to 4 play a clip.
		/// </summary>
		int  moveCount; 
		public GameObject cam1;
		public GameObject cam2;
		private bool isZoomed;
		public GUISkin fireb;
		public Texture CheckPostClear;
		public GUISkin guiSkin;
		public Texture openedmap;
		bool showmessagescreens;
		public GUISkin mySkin;
		public Texture secretMapText;
		/// <summary>
		/// Size of the next button on the map screen; OnGUI swaps in bignextRect while the pointer
		/// is over this area.
		/// </summary>
		private Rect smallnextRect = new Rect();
		private Rect bignextRect = new Rect();
		/// <summary>
		/// Makes OnGUI set GameController.levelclearAd only once, even though the level-clear
		/// branch runs on every GUI pass.
		/// </summary>
		bool AdsEnd = true;
		bool showtext;
		public GameObject missionclearPanel;



	/// <summary>
	/// Random.Range with int arguments excludes the maximum, so the index stays within 0 to
	/// length-1. StopSameLayer fades out only clips on the target clip's own layer.
	/// </summary>
	public virtual void PlayRandomWalkAnimation ()
		{
		animation [runAnim.name].layer = 4;
				animation.CrossFade (patrolWalkAnimationList [UnityEngine.Random
						.Range (0, patrolWalkAnimationList.GetLength (0))].name, 0.2f, 
						PlayMode.StopSameLayer);
				// Sets this one clip's speed no matter which walk clip was picked.
				animation ["Run_Forward_Aim"].speed = 1.5f;
		}

		/// <summary>
		/// Runs on arrival at a patrol point. It plays "Split" and, one second later, calls
		/// showbools to start the fight at this point.
		/// </summary>
		public virtual void PlayRandomIdleAnimation2 ()
		{
		animation [takeAnim.name].layer = 5;
		enemys.enemycount = 0;
		animation.CrossFade ("Split", 0.1f, 
					PlayMode.StopSameLayer);
		Invoke ("showbools", 1);
		}

		public virtual void playfists ()
		{
		animation ["Mele_1__with_weapon_"].layer = 12;
		animation.CrossFade ("Mele_1__with_weapon_", 0.1f, 
					PlayMode.StopSameLayer);
		
		}

		/// <summary>
		/// Turns on zoom and every flag that starts enemy attacks and shows the player's controls,
		/// then schedules the objective label half a second later.
		/// </summary>
		public virtual void showbools ()
		{
		isZoomed = true;
		
		GameController.dontzoomsecondcam = false;
				GameController.showfirebtn = true;
				GameController.showcrossAir = true;
				GameController.showSniperButton = true;
				StaticEnemyAI.startEnemyAttack = true;
				Rifle_GroundEnemy.startEnemyPlayerAttack = true;
				wallhiddenenemies.startWallEnemyAttack = true;
				throwgranadenew.showGrenadeBtn = true;

				GameController.gamepaused = false;
				GameController.hideBullets = false;
				Invoke ("showtexttrue", 0.5f);
		}

		public virtual void showtexttrue ()
		{
				showtext = true;
				// Drops any calls to this method that are still queued.
				CancelInvoke ("showtexttrue");
		}

	/// <summary>
	/// Runs on departure. Clearing isZoomed makes Update ease the field of view back to 60.
	/// moveCount selects the clip: 1 is Crouch_Forwar_Weapon, 2 Crouch_Forward_Aim, 3
	/// Run_Forward_Aim and 4 Run_Forward_Weapon at speed 1.2.
	/// </summary>
	public virtual void PlayRandomCrouchAnimation ()
		{
		isZoomed = false;

		
		GameController.dontzoomsecondcam = false;

		
		
				audio.PlayOneShot (playermovingOnSound);
				
				if(moveCount==1){
				animation.CrossFade ("Crouch_Forwar_Weapon", 0.2f, 
						PlayMode.StopSameLayer);
				animation ["Crouch_Forwar_Weapon"].speed = 1.5f;

				}
				if(moveCount==2){
				animation.CrossFade ("Crouch_Forward_Aim", 0.2f, 
						PlayMode.StopSameLayer);
				animation ["Crouch_Forward_Aim"].speed = 1.5f;
								
				}
				
				if(moveCount==3){
				animation.CrossFade ("Run_Forward_Aim", 0.2f, 
						PlayMode.StopSameLayer);
				animation ["Run_Forward_Aim"].speed = 1.5f;
				}
				
				if(moveCount==4){
				print (patrolWalkSpeed);

				
				animation.CrossFade ("Run_Forward_Weapon", 0.2f, 
						PlayMode.StopSameLayer);
				animation ["Run_Forward_Weapon"].speed = 1.2f;
				}
		}
	
		public virtual void Start ()
		{
		patrolPointIndex = 0;
		// Font sizes scale with screen width: at 1280 pixels wide, 1280 * 0.04 = 51.2, truncated
		// to 51.
		fireb.customStyles [2].fontSize = (int)(Screen.width * 0.04f);	
		fireb.customStyles [3].fontSize = (int)(Screen.width * 0.04f);	
		fireb.customStyles [4].fontSize = (int)(Screen.width * 0.04f);	
		fireb.customStyles [5].fontSize = (int)(Screen.width * 0.04f);
		fireb.customStyles [25].fontSize = (int)(Screen.width * 0.04f);
		// The level-clear branch in OnGUI sets the time scale to 0, so it is restored to 1 here.
		Time.timeScale = 1;
				patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
				timeToWaitBeforeNextMove = -1.0f;
				PlayRandomWalkAnimation ();	
				GameController.showfirebtn = false;
				isZoomed = false;
		GameController.showcrossAir = false;
		GameController.showSniperButton = false;
		showtext = false;
		showmessagescreens = false;
			// The button is 0.13 of the screen width and a third as tall: at 1280 wide that is
			// 166.4 by about 55.5. It sits at 80% across and halfway down.
			smallnextRect = new Rect (Screen.width * 0.8f, Screen.height * 0.5f, Screen.width * 0.13f,
		                      Screen.width * 0.13f * 1 / 3);			
	bignextRect = new Rect (Screen.width * 0.795f, Screen.height * 0.495f, Screen.width * 0.16f,
		                   Screen.width * 0.16f * 1 / 3);		
		                   AdsEnd = true;
		}
	

		public virtual Vector3 GetCurrentDestination()
		{
				// Needs at least one patrol point; an empty array makes this index access throw.
				return patrolPoints [patrolPointIndex].position;
		}

		public virtual void ChooseNextDestination ()
		{
				// Example with 5 points: index 4 becomes 5, which is not less than 5, so it wraps
				// to 0.
				patrolPointIndex++;
				if(patrolPointIndex >= patrolPoints.GetLength (0))
						patrolPointIndex = 0;
		}

		/// <summary>
		/// Faces the destination, then moves along local forward, since Translate defaults to self
		/// space. Within 0.5 units it picks a wait time between the min and max, switches to
		/// waiting and plays the arrival animation.
		/// </summary>
		public virtual void UpdateMovingToNextPatrolPoint ()
		{
				var currentDestination = GetCurrentDestination ();
				transform.forward = currentDestination - transform.position;
		
				transform.Translate (Vector3.forward * patrolWalkSpeed * Time.deltaTime);
				if ((GetCurrentDestination () - transform.position).magnitude < 0.5f) 
				{
						timeToWaitBeforeNextMove = UnityEngine.Random
								.Range (delayAtPatrolPointMin, delayAtPatrolPointMax);
						patrolBehaviorState = PatrolBehaviorState.WaitingForNextMove;
						PlayRandomIdleAnimation2 ();
				}

		
		}

		/// <summary>
		/// Advances only once another script sets enemys.enemyactivestatus. The flag is cleared
		/// right away so each signal moves the character exactly one point. The attack flags and
		/// the firebutton counters are also reset before the next fight.
		/// </summary>
		public virtual void UpdateWaitingForNextMove ()
		{
				timeToWaitBeforeNextMove -= Time.deltaTime;

				
		
		

				if (enemys.enemyactivestatus) 
				{
			
						ChooseNextDestination ();
						patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
						moveCount++;
						PlayRandomCrouchAnimation ();
						enemys.enemyactivestatus = false;
			Rifle_GroundEnemy.startEnemyPlayerAttack = false;
			StaticEnemyAI.startEnemyAttack = false;
			throwgranadenew.showGrenadeBtn = false;
			destroyGranadenew.moveEnemyForward = false;
			destroyGranadenew.moveEnemyForward2 = false;
			throwgranadenew.isgrenade = false;
			
			firebutton.countenemy = 0;
			firebutton.countenemynumber = 0;
			firebutton.countenemynumb = 0;
			firebutton.countrifleenemy2 = 0;
			firebutton.countrifleenemy3 = 0;
			firebutton.countrifleenemy4 = 0;
			firebutton.countgunenemy2 = 0;
			firebutton.countgunenemy3 = 0;
			firebutton.countgunenemy4 = 0;
				}	

		}

		
		
		
		/// <summary>
		/// Eases the main camera's field of view toward 25 when zoomed and toward 60 when not,
		/// using a factor of deltaTime * 4. At 60 fps that is about 0.067 of the gap per frame:
		/// from 60 toward 25, the first frame gives about 57.7.
		/// </summary>
		public virtual void Update ()
		{
			if(isZoomed && !GameController.dontzoomsecondcam  && !GameController.zoom){
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 25, Time.deltaTime * 4);
			}
			else if (!isZoomed && !GameController.dontzoomsecondcam){
				
			Camera.main.fieldOfView = Mathf.Lerp( Camera.main.fieldOfView, 60, Time.deltaTime * 4);
			}
			
			
			// At indices 0, 3 and 4 the walk speed is forced to 5; at other indices it keeps its
			// last value.
			if(patrolPointIndex==0){
				patrolWalkSpeed = 5.0f;
			}
			
			
			if(patrolPointIndex==3){
					patrolWalkSpeed = 5.0f;
			}
			
			if(patrolPointIndex==4){
				patrolWalkSpeed = 5.0f;
			}
			
				Distance = Vector3.Distance(cam.position, transform.position);

				// Dispatches on the state; UpdateMovingToNextPatrolPoint and
				// UpdateWaitingForNextMove are the only places that switch it.
				if (patrolBehaviorState == PatrolBehaviorState.MovingToNextPatrolPoint)
						UpdateMovingToNextPatrolPoint ();
				else if (patrolBehaviorState == PatrolBehaviorState.WaitingForNextMove)
						UpdateWaitingForNextMove ();
				
				
		
		}

		
		
		/// <summary>
		/// Runs after Update's movement. It pins the vertical position to a fixed height for each
		/// index from 0 to 6, overriding any height change from aiming at points at different
		/// heights. Higher indices are left alone.
		/// </summary>
		public virtual void LateUpdate ()
		{
	
			if(patrolPointIndex==0){
				transform.position = new Vector3(transform.position.x,-2.671233f,transform.position.z);
		}
				
		if(patrolPointIndex==1){
		transform.position = new Vector3(transform.position.x,-2.742358f,transform.position.z);
		}
			
		if(patrolPointIndex==2){
		transform.position = new Vector3(transform.position.x,-3.297385f,transform.position.z);
			}
			if(patrolPointIndex==3){
			transform.position = new Vector3(transform.position.x,-3.978652f,transform.position.z);
			}
			if(patrolPointIndex==4){
			transform.position = new Vector3(transform.position.x,-4.428612f,transform.position.z);
			}
			if(patrolPointIndex==5){
				transform.position = new Vector3(transform.position.x,-3.90311f,transform.position.z);
			}
			if(patrolPointIndex==6){
				transform.position = new Vector3(transform.position.x,-3.90311f,transform.position.z);
			}
		}

		
		
		/// <summary>
		/// Unity can call this several times per frame, so each branch redraws its controls on
		/// every pass.
		/// </summary>
		public virtual void OnGUI()
		{
			
			
			Rect nextButton = smallnextRect;
			
	
			if (smallnextRect.Contains (Event.current.mousePosition)){
				nextButton = bignextRect;
			}
			
			// Full-screen map. The time scale is restored before loading the next build index,
			// because the level-clear branch left it at 0.
			if(showmessagescreens){
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), openedmap);
				if (GUI.Button (nextButton, "", guiSkin.customStyles [5])) {
				Time.timeScale = 1;
					Application.LoadLevel (Application.loadedLevel + 1);
				}
			}
			// Each pass while the label is visible queues another showtextfalse call. The first
			// one to run hides the label, and its CancelInvoke drops the rest.
			if (showtext && !GameController.isPause && !GameController.onlyGameOver && !GameController.hideBullets) {
				GUI.Label (new Rect (Screen.width * 0.3f, Screen.height * 0.3f, Screen.width * 0.34f, Screen.height
			                                               * 0.41f), "Objective: Kill" + " " + enemys.totalenemies + " enemies", fireb.customStyles [25]);
			Invoke ("showtextfalse", 1.5f);
			}
	
			// Shown only while the player's health value is above zero. It hides the player's
			// controls and marks the game paused.
			if (enemys.showLevelClearMessage &&GameController.MAX_HEALTH>0) {
			GameController.showfirebtn = false;
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
				GameController.hideBullets = true;
				GameController.gamepaused = true;
				if (patrolPointIndex == 0 || patrolPointIndex == 1 || patrolPointIndex ==2 || patrolPointIndex ==3) {
						// Centered banner 0.8 of the screen width wide, with a 540:245 aspect
						// ratio: at 1280 wide it is 1024 by about 464.6, and x = 128.
						GUI.DrawTexture (new Rect ((Screen.width - Screen.width * 0.8f) / 2, (Screen.height - Screen.width * 0.8f * 245 / 540) / 2, Screen.width * 0.8f, Screen.width * 0.8f * 245 / 540), CheckPostClear);
				}
				if (patrolPointIndex == 0) {
						GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.4f, Screen.width * 0.34f, Screen.height
			                                                        * 0.41f), "Good job!!!", fireb.customStyles [2]);
						GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.6f, Screen.width * 0.34f, Screen.height
			                                                        * 0.41f), "Carry on ...", fireb.customStyles [2]);
				}
		
				if (patrolPointIndex == 1) {
						GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.4f, Screen.width * 0.34f, Screen.height
			                                                        * 0.41f), "Going good !!!", fireb.customStyles [3]);
						GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.6f, Screen.width * 0.34f, Screen.height
			                                                        * 0.41f), "Proceed further", fireb.customStyles [3]);
				}
		
				if (patrolPointIndex == 2) {
						GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.4f, Screen.width * 0.34f, Screen.height
			                                                        * 0.41f), "Great work !!!", fireb.customStyles [4]);
						GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.6f, Screen.width * 0.34f, Screen.height
			                                                        * 0.41f), "Move forward", fireb.customStyles [4]);
				}

				if (patrolPointIndex == 3) {
						GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.4f, Screen.width * 0.34f, Screen.height
				                                                        * 0.41f), "Tremendous job !!!", fireb.customStyles [4]);
						GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.6f, Screen.width * 0.34f, Screen.height
				                                                        * 0.41f), "Continue ahead", fireb.customStyles [4]);
				}
	
				// The last check post. It stops audio and time, requests the level-clear ad once
				// through AdsEnd, and writes progress and scores to PlayerPrefs on every pass.
				if (patrolPointIndex == 4) {


					GameController.notshowhealth = true;
					   GameController.levelclear = true;
					AudioListener.volume = 0;
			Time.timeScale = 0;
			if (AdsEnd) {
				GameController.levelclearAd = true;
				AdsEnd = false;
			}
						PlayerPrefs.SetString ("Level1Clear", "True");
						PlayerPrefs.Save ();
						PlayerPrefs.SetString ("healthGained", "False");
						PlayerPrefs.Save ();
					PlayerPrefs.SetInt ("score", GameController.score);
						PlayerPrefs.Save ();
				PlayerPrefs.SetInt ("bestScore1", GameController.bestScore);
						PlayerPrefs.Save ();
						// The map offer is drawn only until its button is pressed; after that, the
						// map screen drawn earlier in OnGUI takes over.
						if (!showmessagescreens) {
								GUI.DrawTexture (new Rect (Screen.width * 0.5f, (Screen.height - Screen.width * 0.8f * 245 / 540) / 2, Screen.width * 0.5f, Screen.width * 0.8f * 245 / 540), CheckPostClear);
								GUI.DrawTexture (new Rect (Screen.width * 0.6f, Screen.height * 0.3f, Screen.width * 0.3f,
				                         Screen.width * 0.3f * 62 / 389), secretMapText);
								if (GUI.Button (new Rect (Screen.width * 0.65f, Screen.height * 0.5f, Screen.width * 0.23f,
					Screen.width * 0.23f * 218 / 482), "", mySkin.customStyles [19])) {
										showmessagescreens = true;
										GameController.hidenative = true;
					
								}
				
						}
				}
		
		
		}
			

		
		

		}
/// <summary>
/// Shows the map screen the same way the button in OnGUI does.
/// </summary>
public virtual void showOpenedMap ()
		{
		showmessagescreens = true;

		}
public virtual  void  showtextfalse(){
				showtext = false;
				CancelInvoke ("showtextfalse");
	}
	public virtual void Load()
	{
		// Shows the large native activity spinner on handheld devices.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
	}
	/// <summary>
	/// Restores the time scale and requests the MainMenu scene. The score save and the
	/// MainMenu.level_window flag set after the request still run within this call.
	/// </summary>
	public virtual void clear_menuftn(){

		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");
		PlayerPrefs.SetInt ("score", GameController.score);
		PlayerPrefs.Save ();
		MainMenu.level_window = true;
	}
	
	/// <summary>
	/// Saves the score and reloads the current scene by name.
	/// </summary>
	public virtual void clear_replayftn(){
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("score", GameController.score);
		PlayerPrefs.Save ();
		Application.LoadLevel (Application.loadedLevelName);
		
	}
	/// <summary>
	/// Restores the time scale and loads the next scene in build order.
	/// </summary>
	public virtual  void clear_nextftn(){
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel + 1);
		
	}
}
