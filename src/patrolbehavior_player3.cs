/*
 * Moves the player along a fixed list of patrol points, switching between walking to the current
 * point and waiting there until enemys.enemyactivestatus is set. Update dispatches on
 * patrolBehaviorState. Arriving plays an aiming idle and, through timed Invoke calls, turns on
 * combat flags in GameController and the enemy classes; leaving turns those flags off and zeroes
 * firebutton counters. OnGUI pairs enemys.showLevelClearMessage with the static patrolPointIndex
 * to show a checkpoint banner at indexes 0 to 3. At index 4 it freezes time, saves progress to
 * PlayerPrefs and opens missionclearPanel.
 */
using UnityEngine;

[System.Serializable]
public class patrolbehavior_player3 : MonoBehaviour
{
	public Transform cam;
	private float Distance;
	public Transform[] patrolPoints;
	public float patrolWalkSpeed = 4f;
	public AnimationClip[] patrolWalkAnimationList;
	public AnimationClip[] patrolIdleAnimationList;
	public AnimationClip[] patrolCrouchAnimationList;
	public float delayAtPatrolPointMin = 2f;
	public float delayAtPatrolPointMax = 5f;
	private PatrolBehaviorState patrolBehaviorState;
	/// <summary>
	/// Static, so every instance and other classes share one index; Start resets it to 0 so a
	/// reloaded scene begins at the first point again.
	/// </summary>
	[System.NonSerialized] public static int patrolPointIndex= 0;
	/// <summary>
	/// Counts down while waiting, but leaving the wait is decided only by enemys.enemyactivestatus,
	/// not by this value reaching zero.
	/// </summary>
	private float timeToWaitBeforeNextMove = -1f;
	public Transform player;
	public enemys enemyobj;
	[System.NonSerialized] public static bool showFirebutton= false;
	public AnimationClip runAnim;
	public AudioClip playermovingOnSound;
	private int moveCount= 0;
	public GameObject cam1;
	public GameObject cam2;
	/// <summary>
	/// Read by Update: true pulls the main camera's field of view toward 25, false toward 60.
	/// </summary>
	bool isZoomed= false;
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
	/// <summary>
	/// Each small/big pair is built in Start from the screen size; the big rect is a slightly
	/// wider, slightly shifted copy chosen in OnGUI while the pointer is over the small one.
	/// </summary>
	private Rect smallmenuRect;
	private Rect bigmenuRect;
	private Rect smallrestartRect;
	private Rect bigrestartRect;
	private Rect smallnextRect;
	private Rect bignextRect;
	/// <summary>
	/// One-shot guard so GameController.levelclearAd is raised only once, even though the
	/// final-clear block in OnGUI runs on every GUI event.
	/// </summary>
	private bool AdsEnd= true;
	private bool showtext= false;
	public GameObject missionclearPanel;
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so with 3 clips the index is 0 to 2;
	/// the list must not be empty. The speed of Run_Forward_Aim is set whichever clip was picked.
	/// </summary>
	public virtual void  PlayRandomWalkAnimation (){
		animation[runAnim.name].layer = 4;
		animation.CrossFade (patrolWalkAnimationList [Random.Range (0, patrolWalkAnimationList.GetLength (0))].name, 0.2f, PlayMode.StopAll);
		animation ["Run_Forward_Aim"].speed = 1.5f;
	}
	/// <summary>
	/// Runs on arrival at a patrol point: it stops the run, resets enemys.enemycount and, one
	/// second later, showbools enables combat.
	/// </summary>
	public virtual void  PlayRandomIdleAnimation2 (){
		animation.Stop (runAnim.name);
		enemys.enemycount = 0;
		animation.CrossFade ("Standing_Aim_Idle", 0.1f, PlayMode.StopAll);
		Invoke ("showbools", 1);
	}
	/// <summary>
	/// Turns on zoom, fire, crosshair, sniper and grenade controls, lets three enemy types attack
	/// and unpauses; half a second later the objective text appears, 1.5 s after arrival in all.
	/// </summary>
	public virtual void  showbools (){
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
	public virtual void  showtexttrue (){
		showtext = true;
		// Cancelling drops any call of this method that is still pending.
		CancelInvoke ("showtexttrue");
	}
	/// <summary>
	/// Picks the clip from moveCount, not at random: moves 1, 2 and 6 crouch; moves 3, 4, 5, 7, 8
	/// and 9 run. Any other value leaves the current animation playing. It also zooms the camera
	/// back out.
	/// </summary>
	public virtual void  PlayRandomCrouchAnimation (){
		isZoomed = false;
		GameController.dontzoomsecondcam = false;
		audio.PlayOneShot (playermovingOnSound);
		if (moveCount == 1) {
			animation.CrossFade ("Crouch_Forward_Aim", 0.2f, PlayMode.StopAll);
			animation ["Crouch_Forward_Aim"].speed = 1.5f;
		}
		if (moveCount == 2) {
			// GameObject.Find returns only active objects, so "check2" must still be active when
			// moveCount reaches 2.
			GameObject.Find ("check2").SetActive (false);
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
	public virtual void  Start (){
		patrolPointIndex = 0;
		// timeScale persists across scene loads, and the final clear sets it to 0, so it is
		// restored here.
		Time.timeScale = 1;
		// Font size is 4% of screen width, truncated: 1280 px gives 51.2, so 51. The skin must
		// have custom styles at indexes 2, 3, 4, 5 and 25.
		fireb.customStyles [2].fontSize = (int)(Screen.width * .04f);
		fireb.customStyles [3].fontSize = (int)(Screen.width * .04f);
		fireb.customStyles [4].fontSize = (int)(Screen.width * .04f);
		fireb.customStyles [5].fontSize = (int)(Screen.width * .04f);
		fireb.customStyles [25].fontSize = (int)(Screen.width * .04f);
		patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
		timeToWaitBeforeNextMove = - 1;
		PlayRandomWalkAnimation ();
		GameController.showfirebtn = false;
		isZoomed = false;
		GameController.showcrossAir = false;
		GameController.showSniperButton = false;
		showtext = false;
		// x and y are fractions of the screen; height is a third of the rect's own width, so at
		// 1280 px the small menu rect is 256 wide and about 85.3 high.
		smallmenuRect = new Rect ((Screen.width) * .4f, (Screen.height) * .45f, (Screen.width) * .2f, (Screen.width) * .2f * 1 / 3);
		bigmenuRect = new Rect ((Screen.width) * .395f, (Screen.height) * .445f, (Screen.width) * .22f, (Screen.width) * .22f * 1 / 3);
		smallrestartRect = new Rect ((Screen.width) * .1f, (Screen.height) * .45f, (Screen.width) * .2f, (Screen.width) * .2f * 1 / 3);
		bigrestartRect = new Rect ((Screen.width) * .095f, (Screen.height) * .445f, (Screen.width) * .22f, (Screen.width) * .22f * 1 / 3);
		smallnextRect = new Rect ((Screen.width) * .7f, (Screen.height) * .45f, (Screen.width) * .2f, (Screen.width) * .2f * 1 / 3);
		bignextRect = new Rect ((Screen.width) * .695f, (Screen.height) * .445f, (Screen.width) * .23f, (Screen.width) * .23f * 1 / 3);
		AdsEnd = true;
	}
	public virtual Vector3  GetCurrentDestination (){
		// Valid only while patrolPointIndex is within patrolPoints; ChooseNextDestination keeps it
		// in range by wrapping.
		return patrolPoints[patrolPointIndex].position; 
	}
	/// <summary>
	/// Wraps to the start: with 5 points, index 4 becomes 5 and is reset to 0.
	/// </summary>
	public virtual void  ChooseNextDestination (){
		patrolPointIndex ++;
		if (patrolPointIndex >= patrolPoints.GetLength (0))
			patrolPointIndex = 0;
	}
	public virtual void  UpdateMovingToNextPatrolPoint (){
		Vector3 destination = GetCurrentDestination ();
		// Facing straight at the target and then translating along local forward moves the player
		// at patrolWalkSpeed units per second; the vertical part is corrected by LateUpdate.
		transform.forward = destination - transform.position;
		transform.Translate (Vector3.forward * patrolWalkSpeed * Time.deltaTime);
		// Arrival means being within 0.5 units after this frame's step; the wait delay is drawn
		// here and the idle sequence starts.
		if (!(((GetCurrentDestination () - transform.position).magnitude >= .5f))) {
			timeToWaitBeforeNextMove = Random.Range (delayAtPatrolPointMin, delayAtPatrolPointMax);
			patrolBehaviorState = PatrolBehaviorState.WaitingForNextMove;
			PlayRandomIdleAnimation2 ();
		}
	}
	/// <summary>
	/// The enemyactivestatus flag is cleared inside the branch, so one signal produces exactly one
	/// move to the next point.
	/// </summary>
	public virtual void  UpdateWaitingForNextMove (){
		timeToWaitBeforeNextMove -= Time.deltaTime;
		if (enemys.enemyactivestatus) {
			ChooseNextDestination ();
			patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
			// moveCount counts the moves out of checkpoints, starting at 1 for the first.
			// PlayRandomCrouchAnimation uses it to choose crouch or run, and it has cases for 1 to
			// 9 only.
			moveCount++;
			PlayRandomCrouchAnimation ();
			GameController.showfirebtn = false;
			GameController.showcrossAir = false;
			enemys.enemyactivestatus = false;
			Rifle_GroundEnemy.startEnemyPlayerAttack = false;
			StaticEnemyAI.startEnemyAttack = false;
			// Stays paused while moving; showbools clears it again at the next arrival.
			GameController.gamepaused = true;
			GameController.showSniperButton = false;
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
	public virtual void  Update (){
		// Each frame closes 4·deltaTime of the remaining gap, about 6.7% at 60 fps.
		// GameController.zoom blocks only the zoom-in.
		if (isZoomed && !GameController.dontzoomsecondcam && !GameController.zoom)
			Camera.main.fieldOfView = Mathf.Lerp (Camera.main.fieldOfView, 25, Time.deltaTime * 4);
		else if (!isZoomed && !GameController.dontzoomsecondcam)
			Camera.main.fieldOfView = Mathf.Lerp (Camera.main.fieldOfView, 60, Time.deltaTime * 4);
		// Index 2 has no case, so it keeps the speed left from index 1, which is 8.
		if (patrolPointIndex == 0)
			patrolWalkSpeed = 8;
		if (patrolPointIndex == 1)
			patrolWalkSpeed = 8;
		if (patrolPointIndex == 3)
			patrolWalkSpeed = 8;
		if (patrolPointIndex == 4)
			patrolWalkSpeed = 8;
		// Camera-to-player distance is recomputed each frame.
		Distance = Vector3.Distance (cam.position, transform.position);
		if (patrolBehaviorState == PatrolBehaviorState.MovingToNextPatrolPoint)
			UpdateMovingToNextPatrolPoint ();
		else if (patrolBehaviorState == PatrolBehaviorState.WaitingForNextMove)
			UpdateWaitingForNextMove ();
	}
	public virtual void  LateUpdate (){
		// Runs after Update's movement and snaps the height to the active terrain. SampleHeight is
		// measured from the terrain's own position, so this matches world height when the terrain
		// sits at y 0.
		transform.position = new Vector3 (transform.position.x, Terrain.activeTerrain.SampleHeight (transform.position), transform.position.z);
	}
	/// <summary>
	/// OnGUI runs for every GUI event, often several times a frame, so every block below repeats
	/// while its condition holds.
	/// </summary>
	public virtual void  OnGUI (){
		Rect scaleNextrect = smallnextRect;
		if (smallnextRect.Contains (Event.current.mousePosition)) {
			scaleNextrect = bignextRect;
		}
		Rect scalerestartrect = smallrestartRect;
		if (smallrestartRect.Contains (Event.current.mousePosition)) {
			scalerestartrect = bigrestartRect;
		}
		Rect scalemenurect = smallmenuRect;
		if (smallmenuRect.Contains (Event.current.mousePosition)) {
			scalemenurect = bigmenuRect;
		}
		// Each pass queues another showtextfalse; the first to fire hides the text and cancels the
		// rest, so the objective shows for about 1.5 s.
		if (showtext && !GameController.isPause && !GameController.onlyGameOver && GameController.hideBullets == false) {
			GUI.Label (new Rect (Screen.width * .3f, Screen.height * .3f, Screen.width * .34f, Screen.height * .41f), "Objective: Kill" + " " + enemys.totalenemies + " enemies", fireb.customStyles [25]);
			Invoke ("showtextfalse", 1.5f);
		}
		// Checkpoint banners for indexes 0 to 3 hide the two circle markers around that point. The
		// texture is 80% of screen width with a 540:245 aspect, centred: at 1280×720 it is
		// 1024×464.6 at (128, 127.7).
		if (enemys.showLevelClearMessage == true && patrolPointIndex == 0 && !(GameController.MAX_HEALTH <= 0)) {
			circlebound.SetActive (false);
			circlebound2.SetActive (false);
			GameController.showfirebtn = false;
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture (new Rect ((Screen.width - (Screen.width * .8f)) / 2, (Screen.height - (Screen.width * .8f * 245f / 540f)) / 2, Screen.width * .8f, (Screen.width * .8f * 245f / 540f)), CheckPostClear);
			GUI.Label (new Rect (Screen.width * .4f, Screen.height * .4f, Screen.width * .34f, Screen.height * .41f), "Good job", fireb.customStyles [2]);
			GUI.Label (new Rect (Screen.width * .4f, Screen.height * .6f, Screen.width * .34f, Screen.height * .41f), "Carry on !!!", fireb.customStyles [2]);
		}
		if (enemys.showLevelClearMessage == true && patrolPointIndex == 1 && !(GameController.MAX_HEALTH <= 0)) {
			circlebound2.SetActive (false);
			circlebound3.SetActive (false);
			GameController.showfirebtn = false;
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture (new Rect ((Screen.width - (Screen.width * .8f)) / 2, (Screen.height - (Screen.width * .8f * 245f / 540f)) / 2, Screen.width * .8f, (Screen.width * .8f * 245f / 540f)), CheckPostClear);
			GUI.Label (new Rect (Screen.width * .4f, Screen.height * .4f, Screen.width * .34f, Screen.height * .41f), "That's great", fireb.customStyles [2]);
			GUI.Label (new Rect (Screen.width * .4f, Screen.height * .6f, Screen.width * .34f, Screen.height * .41f), "move on !!!", fireb.customStyles [2]);
		}
		if (enemys.showLevelClearMessage == true && patrolPointIndex == 2 && !(GameController.MAX_HEALTH <= 0)) {
			circlebound3.SetActive (false);
			circlebound4.SetActive (false);
			GameController.showfirebtn = false;
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture (new Rect ((Screen.width - (Screen.width * .8f)) / 2, (Screen.height - (Screen.width * .8f * 245f / 540f)) / 2, Screen.width * .8f, (Screen.width * .8f * 245f / 540f)), CheckPostClear);
			GUI.Label (new Rect (Screen.width * .4f, Screen.height * .4f, Screen.width * .34f, Screen.height * .41f), "Doing well !!!", fireb.customStyles [2]);
			GUI.Label (new Rect (Screen.width * .4f, Screen.height * .6f, Screen.width * .34f, Screen.height * .41f), "go ahead ...", fireb.customStyles [2]);
		}
		if (enemys.showLevelClearMessage == true && patrolPointIndex == 3 && !(GameController.MAX_HEALTH <= 0)) {
			circlebound4.SetActive (false);
			circlebound5.SetActive (false);
			GameController.showfirebtn = false;
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			GUI.DrawTexture (new Rect ((Screen.width - (Screen.width * .8f)) / 2, (Screen.height - (Screen.width * .8f * 245f / 540f)) / 2, Screen.width * .8f, (Screen.width * .8f * 245f / 540f)), CheckPostClear);
			GUI.Label (new Rect (Screen.width * .4f, Screen.height * .4f, Screen.width * .34f, Screen.height * .41f), "Impressive", fireb.customStyles [2]);
			GUI.Label (new Rect (Screen.width * .4f, Screen.height * .6f, Screen.width * .34f, Screen.height * .41f), "Continue ahead !!!", fireb.customStyles [2]);
		}
		// The last point ends the level. Time and sound stop, and the clear flag, score and best
		// score are written to PlayerPrefs on every pass.
		if (enemys.showLevelClearMessage == true && patrolPointIndex == 4 && !(GameController.MAX_HEALTH <= 0)) {
			GameController.notshowhealth = true;
			GameController.levelclear = true;
			GameController.showfirebtn = false;
			GameController.showSniperButton = false;
			GameController.showcrossAir = false;
			GameController.hideBullets = true;
			GameController.gamepaused = true;
			Time.timeScale = 0;
			AudioListener.volume = 0;
			if (AdsEnd) {
				GameController.levelclearAd = true;
				AdsEnd = false;
			}
			PlayerPrefs.SetString ("healthGained", "False");
			PlayerPrefs.Save ();
			PlayerPrefs.SetString ("Level3Clear", "True");
			PlayerPrefs.Save ();
			PlayerPrefs.SetInt ("score", GameController.score);
			PlayerPrefs.Save ();
			PlayerPrefs.SetInt ("bestScore1+2+3", GameController.bestScore);
			PlayerPrefs.Save ();
			missionclearPanel.SetActive (true);
		}
	}
	public virtual void  showtextfalse (){
		showtext = false;
		CancelInvoke ("showtextfalse");
	}
	/// <summary>
	/// Shows the large Android activity indicator through Unity's Handheld API.
	/// </summary>
	public virtual void  Load (){
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
	}
	/// <summary>
	/// Application.LoadLevel finishes loading at the end of the frame, so the score save and the
	/// MainMenu flag after it still run first.
	/// </summary>
	public virtual void  clear_menuftn (){
		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");
		PlayerPrefs.SetInt ("score", GameController.score);
		PlayerPrefs.Save ();
		MainMenu.level_window = true;
	}
	public virtual void  clear_replayftn (){
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("score", GameController.score);
		PlayerPrefs.Save ();
		Application.LoadLevel (Application.loadedLevelName);
	}
	/// <summary>
	/// Loads the next build index, so a scene must follow this one in the build settings.
	/// </summary>
	public virtual void  clear_nextftn (){
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel + 1);
	}
}
