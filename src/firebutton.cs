/*
 * Runs the fire button, the reload button and the grenade button of a touch shooter, and resolves
 * each shot against whatever lies at the centre of the main camera's view. Update reads touches
 * inside the button rectangle, takes a round through Shoot and clears checkhitmul. The next OnGUI
 * pass consumes that flag and runs checkhit, or checkhit2 when a grenade was taken. checkhit
 * raycasts and applies hits according to the collider's tag, counting body hits per target through
 * enemyLife, heliLife and hitsLeft. Kills reach the shared enemys.enemycount through delayed
 * enemycounter calls, and ammo, grenade and magazine counts live in statics and PlayerPrefs.
 */
using System;
using UnityEngine;

[Serializable]
public class firebutton : MonoBehaviour
{
	/// <summary>
	/// hit and ray are shared by checkhit and checkhit2; each call overwrites them with its own
	/// raycast.
	/// </summary>
	private RaycastHit hit;
	private Ray ray;
	public GameObject cube;
	public GameObject enemy;
	
	
	public Transform player;	
	
	public Texture FireTexture;
	public GUISkin fireb;
	private GameObject bloodEffect;
	public GameObject prefebBlood;
	public GameObject muzzleFlash;
	private GameObject muzzleEffect;	
	/// <summary>
	/// Body hits still needed to kill the current target; checkhit sets it back to 2 after each
	/// kill.
	/// </summary>
	private int enemyLife=2;
	private int heliLife=2;
	/// <summary>
	/// The collider whose counts enemyLife and heliLife hold right now; checkhit compares each new
	/// hit against it.
	/// </summary>
	private Collider lastHit;
	/// <summary>
	/// Saved (enemyLife, heliLife) pairs for targets other than lastHit, so a wounded enemy keeps
	/// its count while the player shoots something else.
	/// </summary>
	private System.Collections.Generic.Dictionary<Collider,(int,int)> hitsLeft = new System.Collections.Generic.Dictionary<Collider,(int,int)>();
	/// <summary>
	/// Set only by the editor keyboard path in OnGUI.
	/// </summary>
	public static bool fireClicked;
	
	public AudioClip FireSound;
	public AudioClip silencerSound;
	public AudioClip bullethitboxSound;
	public AudioClip playerhitenemy;
	public AudioClip bullethitstoneSound;
	public AudioClip bullethitmetalSound;
	public AudioClip ReloadSound;
	/// <summary>
	/// Set on every OnGUI pass and read by Update on the next frame, so it stays a zero rectangle
	/// until the GUI has run once.
	/// </summary>
	private Rect rect;
	public static  int countenemynumber;
	public static int countrifleenemy2;
	public static int countrifleenemy3;
	public static int countrifleenemy4;
	
	public static int countenemynumb;
	public static int countgunenemy2;
	public static int countgunenemy3;
	public static int countgunenemy4;
	
	public static int countenemynum;
	
	public static int countenemy;
	
	public static bool checkenemynumber;
	
	public Camera cam;
	
	int a=1;
		
	public GameObject explosionHeli;
	private GameObject explosionHeliEffect;
	public GameObject prefabConcrete;
	private GameObject concreteEffect;
	public GameObject prefabdust;
	private GameObject dustEffect;
	
	public GameObject prefabwood;
	private GameObject woodEffect;
	
	public GameObject prefabMetal;
	private GameObject metalEffect;	
	private Touch touch;
	
	private float timer;
	private int counter;
	private GameObject locateParent;
	private Vector3 temp;
	
	/// <summary>
	/// Rounds left in the magazine; a reload sets it to 50 and Shoot lowers it by one per round.
	/// </summary>
	public static int ammo;
	public AudioClip explosionSound;
	
	public GameObject ragdollPrefab;
	private GameObject enemyRagdoll;
	
	/// <summary>
	/// Update clears it to request a hit check; OnGUI sets it back to true before it runs that
	/// check, so each request is handled once.
	/// </summary>
	public static bool checkhitmul = true;
	
	public Texture grenadeTex;
	public static bool showGrenadebtn;
	/// <summary>
	/// When true, the next fire request goes to checkhit2 instead of checkhit, which clears the
	/// flag again.
	/// </summary>
	public static bool grenadeTaken;
	private GameObject[] rifleenemies;
	private GameObject[] gunenemies;
	private GameObject[] rifleenemies3;
	private GameObject[] gunenemies3;
	private GameObject[] rifleenemies4;
	private GameObject[] gunenemies4;
	private GameObject[] soldierenemies;
	private GameObject[] soldierenemies2;
	
	public GameObject grenadeLauncherPrefab;
	private GameObject grenadeLauncherEffect;
	
	public GameObject headshotpopup;
	private GameObject headshotEffect;
	/// <summary>
	/// Start does not reset this static, so the count carries over to later scenes; OnGUI also
	/// saves it under level1grenadeno.
	/// </summary>
	public static int grenadeno=3;
	/// <summary>
	/// Loaded from PlayerPrefs in Start, where a missing key gives 0; it grows by one with each
	/// reload from the GUI button.
	/// </summary>
	private int magazines;
	
	/// <summary>
	/// Drives the reload button's pulse. OnGUI counts it down while ammo is under 1, and reset puts
	/// it back to 2.
	/// </summary>
	private float myTimer;
	private bool reloadButtonSmall;
	private bool showTex;
	
	public virtual void Start (){
		enemyLife=2;
		grenadeTaken=false;
		counter=0;
		ammo=50;
		checkhitmul=true;
		// The label style's font scales with screen width, e.g. 1920 px wide gives (int)38.4 = 38.
		fireb.customStyles[1].fontSize = (int)(Screen.width * 0.02f);
		showGrenadebtn = true;
		magazines = PlayerPrefs.GetInt("magazines");
		// Restarts the shared kill count that enemycounter increments.
		enemys.enemycount=0;
		myTimer = 2;
		reloadButtonSmall = false;
		showTex= false;
		
	}

	public virtual void Update ()
	{
		// With the fire button hidden, touches are ignored and the reload pulse is not driven
		// either.
		if(!GameController.showfirebtn)
			return;
		for(int i = 0; i < Input.touchCount; i++)
	    {
			Touch touch = Input.GetTouch(i);
      
	        // Touch positions count y from the bottom of the screen, while GUI rectangles count it
	        // from the top. So this rectangle starting at 1% of the height lies at the lower
	        // right, where OnGUI draws the fire button at about 74% of the height.
	        if(rect.Contains(touch.position))
	        {
	            if((Input.GetTouch(i).phase == TouchPhase.Began))
	            {
					Shoot();
	                // The round was already taken by Shoot; clearing the flag makes the next GUI
	                // pass raycast for it.
	                checkhitmul = false;
					// Drops any auto-fire round still pending, so a fresh press does not also get
					// a queued round.
					CancelInvoke("Shoot");
	            }
	        }
	        // A finger held on the button gives auto-fire. While no Shoot is pending, one more is
	        // queued 0.2 s ahead, which comes to about five rounds a second. The press's own frame
	        // queues none, since its round was taken above, and neither does the lift.
	        if(rect.Contains(Input.GetTouch(i).position) && touch.phase != TouchPhase.Began && touch.phase != TouchPhase.Ended && !IsInvoking("Shoot"))
			{
				// The flag is cleared when the round is queued, so its hit check runs on the next
				// GUI pass, while the ammo decrement comes 0.2 s later when Shoot runs.
				checkhitmul = false;
				Invoke("Shoot",0.2f);
			}
	        
	        // This check does not look at the rectangle, so lifting any finger cancels a pending
	        // auto-fire round.
	        if (touch.phase == TouchPhase.Ended)
			{
				CancelInvoke("Shoot");
			}
	    }
		// Once myTimer drops below 1.5 (it only counts down in OnGUI while ammo is under 1),
		// reset1 is invoked every frame. reset1 clears reloadButtonSmall, and 0.5 s later reset
		// sets it again and restores myTimer to 2. This toggles the size of the reload button.
		if(!(myTimer >= 1.5f))
		Invoke("reset1",0);
		
	}
	
	public virtual void OnGUI()
	{
		// The ammo and grenade counters and the reload button show only during live, unpaused
		// play.
		if(!GameController.isPause && GameController.MAX_HEALTH > 0 && !GameController.levelclear){
			GUI.Label(new Rect(Screen.width*0.89f,Screen.height*0.02f,Screen.width*0.14f,Screen.height*0.21f), string.Empty+ammo,fireb.customStyles[1]);
			// Once grenades are purchased, the label shows the stored count under level1grenadeno;
			// before that it shows the static grenadeno.
			if(PlayerPrefs.GetString("grenadePurchased") == "True")
			GUI.Label(new Rect(Screen.width*0.71f,Screen.height*0.02f,Screen.width*0.14f,Screen.height*0.21f), string.Empty+PlayerPrefs.GetInt("level1grenadeno")+"/3",fireb.customStyles[1]);
			else
			GUI.Label(new Rect(Screen.width*0.71f,Screen.height*0.02f,Screen.width*0.14f,Screen.height*0.21f), string.Empty+grenadeno+"/3",fireb.customStyles[1]);				
			/**************Reload***************/
			if(ammo < 1){
				// This counts down only while the magazine is empty, once a frame on the repaint
				// pass.
				if(Event.current.type == EventType.Repaint)
				myTimer -= Time.deltaTime;
				
				// reloadButtonSmall chooses between two rectangles for the same reload button, a 0.12
				// and a 0.14 screen-width square. Switching between them makes the button pulse.
				if(reloadButtonSmall && !GameController.showInAppScreen){
					if(GUI.Button(new Rect(Screen.width*0.84f,Screen.height*0.5f,Screen.width*0.12f,Screen.width*0.12f),string.Empty,fireb.customStyles[19]))
					{
						showTex = true;
						// A reload refills the magazine to 50 and saves the raised magazine count
						// at once.
						ammo=50;
						magazines++;
						PlayerPrefs.SetInt("magazines", magazines);
						PlayerPrefs.Save();
						// StopAll stops any playing fire animation. While Reload_ plays, Shoot
						// takes no rounds and checkhit skips the shot.
						player.animation["Reload_"].layer = 8;
						player.animation.Play("Reload_",PlayMode.StopAll);
						audio.PlayOneShot(ReloadSound);
					}
				}else{ 
					// No reload button is drawn while the in-app screen is showing.
					if(!reloadButtonSmall && !GameController.showInAppScreen && GUI.Button(new Rect(Screen.width*0.835f,Screen.height*0.495f, Screen.width*0.14f,Screen.width*0.14f),string.Empty,fireb.customStyles[19]))
					{
						showTex = true;
						ammo=50;
						magazines++;
						PlayerPrefs.SetInt("magazines", magazines);
						PlayerPrefs.Save();
						player.animation["Reload_"].layer = 8;
						player.animation.Play("Reload_",PlayMode.StopAll);
						audio.PlayOneShot(ReloadSound);
					}
				}
					
			}
			
			// FreemagazinessGained is written as False below 4 and True at exactly 4; above 4 it
			// keeps its last value. It is written and saved on every GUI event.
			if(magazines < 4)
			{
				PlayerPrefs.SetString ("FreemagazinessGained", "False");
				PlayerPrefs.Save ();
			}
			if(magazines == 4)
			{
				PlayerPrefs.SetString ("FreemagazinessGained", "True");
				PlayerPrefs.Save ();
			}
		}
		// The counters above still draw when the fire button is hidden; the grenade and fire
		// controls below do not.
		if(!GameController.showfirebtn)
			return;
		// The first button uses the static grenadeno until grenades are purchased; after that only
		// the purchased branch below, at the same rectangle, takes the click.
		if(showGrenadebtn && grenadeno > 0 && PlayerPrefs.GetString("grenadePurchased") != "True")
		{
			// Taking a grenade only arms the next shot: grenadeTaken sends the next fire request
			// to checkhit2. The stock drops now, e.g. from 3 to 2, and is saved.
			if(GUI.Button(new Rect(Screen.width*0.02f,Screen.height*0.6f,Screen.width*0.1f,Screen.width*0.1f),string.Empty,fireb.customStyles[14]))
			{
				
				grenadeTaken = true;
				grenadeno--;
				PlayerPrefs.SetInt("level1grenadeno", grenadeno);
				PlayerPrefs.Save();
				player.animation.Play("Reload_",PlayMode.StopAll);
				audio.PlayOneShot(ReloadSound);
			}
		}else
		GUI.DrawTexture(new Rect(Screen.width*0.02f,Screen.height*0.6f,Screen.width*0.1f,Screen.width*0.1f),grenadeTex);
		
		// FreeGrenadesGained is True only when the static count is 0.
		if(grenadeno > 0)
		{
			PlayerPrefs.SetString ("FreeGrenadesGained", "False");
			PlayerPrefs.Save ();
		}
		if(grenadeno == 0)
		{
			PlayerPrefs.SetString ("FreeGrenadesGained", "True");
			PlayerPrefs.Save ();
		}
		
		// The else below belongs to the inner if, so nothing in this block draws before grenades
		// are purchased. After purchase, the first grenade block always falls through to its
		// texture, and this button is drawn on top of it.
		if(PlayerPrefs.GetString("grenadePurchased") == "True")
		if(showGrenadebtn && PlayerPrefs.GetInt("level1grenadeno") > 0)
		{
			if(GUI.Button(new Rect(Screen.width*0.02f,Screen.height*0.6f,Screen.width*0.1f,Screen.width*0.1f),string.Empty,fireb.customStyles[14]))
			{
				
				grenadeTaken = true;
				// The stored count is authoritative after purchase: with level1grenadeno at 2, a
				// click leaves 1 in both places.
				grenadeno = PlayerPrefs.GetInt("level1grenadeno");
				grenadeno--;
				PlayerPrefs.SetInt("level1grenadeno", grenadeno);
				PlayerPrefs.Save();
				player.animation.Play("Reload_",PlayMode.StopAll);
				audio.PlayOneShot(ReloadSound);
			}
		}else
		GUI.DrawTexture(new Rect(Screen.width*0.02f,Screen.height*0.6f,Screen.width*0.1f,Screen.width*0.1f),grenadeTex);
	    
		/*************Fire Button************/
		rect=new Rect(Screen.width*0.83f,Screen.height*0.01f,Screen.width*0.12f,Screen.width*0.12f);
		// On a request, the pressed texture stands in for the button and the matching hit check
		// runs. Otherwise an idle button is drawn, and its click result is not used, because
		// firing comes only from touches handled in Update.
		if(checkhitmul == false)
		{
			checkhitmul = true;
			GUI.DrawTexture( new Rect(Screen.width*0.84f,Screen.height*0.75f,Screen.width*0.12f,Screen.width*0.15f),FireTexture );       
			if(!grenadeTaken)
			checkhit();
			else
			checkhit2();
			
		}else if(GUI.Button(new Rect(Screen.width*0.84f,Screen.height*0.74f,Screen.width*0.15f,Screen.width*0.15f),string.Empty,fireb.customStyles[6]))
		{
	    }	
		// In the Windows editor, holding Left Control fires a shot on every GUI event it stays
		// down, with the fire sound, a Shoot and a checkhit.
		if(Application.platform == RuntimePlatform.WindowsEditor)
		if(Input.GetKey(KeyCode.LeftControl))
		{
			if(PlayerPrefs.GetString("barrelGained")=="True")
			{
				print("m playing");
				AudioSource.PlayClipAtPoint(silencerSound, cam.transform.position);
			}
			else
			AudioSource.PlayClipAtPoint(FireSound, cam.transform.position);
			fireClicked = true;
			Shoot();
			checkhit();
			
		}
	}
	
	
	/// <summary>
	/// Fires the grenade launcher: it plays the fire animation, and when the centre ray meets a
	/// collider within 200 units it spawns grenadeLauncherPrefab at cube, turned toward the hit
	/// point. It does not test or spend ammo.
	/// </summary>
	public virtual void checkhit2 ()
	{
		grenadeTaken = false;
		ray.origin=cube.transform.position;
		ray.direction=cube.transform.forward;
		// Viewport point (0.5, 0.5) is the screen centre, so shots go where the camera looks.
		ray=Camera.main.ViewportPointToRay (new Vector3(0.5f,0.5f,0));
		player.animation.Play("Standing_Fire_One_Shot",PlayMode.StopAll);
		if(Physics.Raycast(ray,out hit,200))
		{
			Vector3 position=cube.transform.position;
			Debug.DrawLine (position,hit.point,Color.blue);
			
			grenadeLauncherEffect=(GameObject)Instantiate(grenadeLauncherPrefab,cube.transform.position,transform.rotation);
			grenadeLauncherEffect.transform.LookAt(hit.point);
			// Fills the tagged enemy arrays held in the fields with the objects present at this
			// shot.
			soldierenemies = GameObject.FindGameObjectsWithTag("soldier1");
			soldierenemies2 = GameObject.FindGameObjectsWithTag("soldier2");
			rifleenemies = GameObject.FindGameObjectsWithTag("rifleenemy");
			gunenemies = GameObject.FindGameObjectsWithTag("gunenemy");
			rifleenemies3 = GameObject.FindGameObjectsWithTag("rifleenemy3");
			gunenemies3 = GameObject.FindGameObjectsWithTag("gunenemy3");
			rifleenemies4 = GameObject.FindGameObjectsWithTag("rifleenemy4");
			gunenemies4 = GameObject.FindGameObjectsWithTag("gunenemy4");
		
		}
	}
	
	/// <summary>
	/// Resolves one rifle shot. It requires positive health and ammo, plays the fire animation,
	/// sound and muzzle flash unless a reload is playing, then raycasts up to 200 units from the
	/// screen centre. The hit collider's tag decides the result: a kill after two body hits,
	/// one-shot headshots worth 100 points, two hits on a helicopter, or a surface effect.
	/// </summary>
	public virtual void checkhit()
	{	
		if(GameController.MAX_HEALTH > 0 && ammo > 0)
		{
			ray.origin=cube.transform.position;
			ray.direction=cube.transform.forward;
			
			// A press during a reload has no effect: Shoot takes no round and this block is
			// skipped.
			player.animation["Standing_Fire_One_Shot"].layer = 11;
			if(!player.animation.IsPlaying("Reload_"))
			{
				player.animation.Play("Standing_Fire_One_Shot",PlayMode.StopAll);
				if(PlayerPrefs.GetString("barrelGained")=="True")
				AudioSource.PlayClipAtPoint(silencerSound, cam.transform.position);
				else
				AudioSource.PlayClipAtPoint(FireSound, cam.transform.position);
				
				// The muzzle flash is removed after 0.1 s.
				muzzleEffect = (GameObject)Instantiate(muzzleFlash,cube.transform.position,cube.transform.rotation);
	           	Destroy(muzzleEffect, 0.1f);
				ray=Camera.main.ViewportPointToRay (new Vector3(0.5f,0.5f,0));
				
				if(Physics.Raycast(ray,out hit,200))
				{
					// enemyLife and heliLife count the hits on one target. When another collider is
					// hit, the last target's counts are put away and this one's taken up (2 if new).
					if(hit.collider != lastHit)
					{
						// A destroyed object tests false here, so its counts are not stored.
						// Example: one hit on A leaves enemyLife 1. A hit on B stores (1, 2) for A
						// and starts B at (2, 2). A third hit, back on A, restores (1, 2) and
						// brings enemyLife to 0.
						if(lastHit) hitsLeft[lastHit] = (enemyLife, heliLife);
						lastHit = hit.collider;
						(enemyLife, heliLife) = hitsLeft.TryGetValue(lastHit, out var left) ? left : (2, 2);
					}
					Vector3 position1=cube.transform.position;
					Debug.DrawLine (position1,hit.point,Color.blue);
					
					// A collider has one tag, and every branch below tests a different literal, so
					// at most one branch runs per shot.
					if(hit.collider.tag == "Hillrifleenemy" || hit.collider.tag == "Hillrifleenemy2" || hit.collider.tag == "Hillrifleenemy3"){
						audio.PlayOneShot(playerhitenemy);
						bloodEffect = (GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
						Destroy(bloodEffect,1.2f);	
						// Two body hits on the same target bring its enemyLife to zero.
						enemyLife--;
						if(enemyLife == 0)
						{
							// Switching the collider off stops further hits on the dying enemy.
							hit.collider.enabled = false;
	           		        if(hit.collider.gameObject.name == "Enemy1a"){
	           		        	// Removing the rigidbody constraints lets the body fall freely.
	           		        	hit.transform.rigidbody.constraints = RigidbodyConstraints.None;			
	           		         	hit.collider.gameObject.animation["Daying_on_belt"].layer = 12;
	           		         	hit.collider.gameObject.animation.Play("Daying_on_belt",PlayMode.StopAll);
	           		         	// The kill is counted after a delay.
	           		         	Invoke("enemycounter",0.5f);
			   		         	// The kill is counted at 0.5 s, before the object is removed at
			   		         	// 2.7 s. The Invoke runs on this component, so it does not depend
			   		         	// on the target still existing.
			   		         	Destroy(hit.collider.gameObject,2.7f);
							}else if(hit.collider.gameObject.name == "Enemy1b"){
								hit.collider.gameObject.animation["Daying_on_back"].layer = 13;
								hit.collider.gameObject.animation.Play("Daying_on_back",PlayMode.StopAll);
								Invoke("enemycounter",0.5f);
								Destroy(hit.collider.gameObject,1f);
							}
							// For names other than Enemy1a and Enemy1b, only the collider goes
							// off; no death animation plays and no kill is counted. In every case
							// the count resets for the next target.
							enemyLife=2;
							
						}
					}
		
	                // Rifle enemies use the same two-hit rule, with their own animation layers and
	                // removal delays.
	                if(hit.collider.tag == "rifleenemy" || hit.collider.tag == "rifleenemy2")
	                {
						audio.PlayOneShot(playerhitenemy);
	               		bloodEffect = (GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
	           			Destroy(bloodEffect,1.2f);	
	           			enemyLife--;
					    if(enemyLife ==0)
						{
							hit.collider.enabled = false;
	           		        if(hit.collider.gameObject.name == "Enemy1a"){
	           		         	hit.collider.gameObject.animation["Daying_on_belt"].layer = 14;
	           		         	hit.collider.gameObject.animation.Play("Daying_on_belt",PlayMode.StopAll);
	           		         	Invoke("enemycounter",0.5f);
			   		         	Destroy(hit.collider.gameObject,2.7f);
							}else if(hit.collider.gameObject.name == "Enemy1b"){
								hit.collider.gameObject.animation["Daying_on_back"].layer = 15;
								hit.collider.gameObject.animation.Play("Daying_on_back",PlayMode.StopAll);
								Invoke("enemycounter",0.5f);
								Destroy(hit.collider.gameObject,1.1f);
							}
							enemyLife=2;
							
						}
					}
	                
	                // The two-hit count is shared through enemyLife and hitsLeft just as for rifle
	                // enemies.
	                if(hit.collider.tag == "soldier1")
	                {
						audio.PlayOneShot(playerhitenemy);
	               		bloodEffect=(GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
	           			Destroy(bloodEffect,1.2f);	
	           			enemyLife--;
					    if(enemyLife ==0)
						{
							hit.collider.enabled = false;
	           		        if(hit.collider.gameObject.name == "enemy"){
	           		         	// An object named enemy is replaced by a ragdoll in the same pose
	           		         	// and deactivated instead of destroyed; its kill is counted after
	           		         	// 1 s.
	           		         	enemyRagdoll=(GameObject)Instantiate(ragdollPrefab,hit.collider.transform.position, hit.collider.transform.rotation);
	           		         	hit.collider.gameObject.SetActive(false);
			   		         	Invoke("enemycounter",1f);
							}else{
								hit.collider.gameObject.animation["Die"].layer = 50;
	           		         	hit.collider.gameObject.animation.Play("Die",PlayMode.StopAll);
	           		         	Invoke("enemycounter",0.5f);
			   		         	Destroy(hit.collider.gameObject,2f);
							}
							enemyLife=2;
						}
					}
					
	                if(hit.collider.tag == "soldier2")
	                {
						audio.PlayOneShot(playerhitenemy);
	               		bloodEffect=(GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
	           			Destroy(bloodEffect,1.2f);	
	           			enemyLife--;
					    if(enemyLife ==0)
						{
							// As for soldier1, the collider goes off so the dying body takes no more
							// hits.
							hit.collider.enabled = false;
							if(hit.collider.gameObject.name == "enemy"){
	           		         	enemyRagdoll=(GameObject)Instantiate(ragdollPrefab,hit.collider.transform.position, hit.collider.transform.rotation);
	           		         	hit.collider.gameObject.SetActive(false);
			   		         	Invoke("enemycounter",0.5f);
							}else{
								hit.collider.gameObject.animation["Die"].layer = 50;
								hit.collider.gameObject.animation.Play("Die",PlayMode.StopAll);
								Invoke("enemycounter",0.5f);
								Destroy(hit.collider.gameObject,2f);
							}
							enemyLife=2;
							
						}
					}
					
					// rifleenemy3 has no name check: every kill plays the back death.
					if(hit.collider.tag == "rifleenemy3")
	                {
						audio.PlayOneShot(playerhitenemy);
	               		bloodEffect=(GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
	           			Destroy(bloodEffect,1.2f);	
	           			enemyLife--;
					    if(enemyLife ==0)
						{
							hit.collider.enabled = false;
	           		        
	           		         	hit.collider.gameObject.animation["Daying_on_back"].layer = 16;
	           		         	hit.collider.gameObject.animation.Play("Daying_on_back",PlayMode.StopAll);
	           		         	Invoke("enemycounter",0.5f);
			   		         	Destroy(hit.collider.gameObject,1.1f);
							
							enemyLife=2;
							
						}
					}
					
					if(hit.collider.tag == "rifleenemy4")
	                {
						audio.PlayOneShot(playerhitenemy);
	               		bloodEffect=(GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
	           			Destroy(bloodEffect,1.2f);	
	           			enemyLife--;
					    if(enemyLife ==0)
						{
							hit.collider.enabled = false;
	           		        
	           		         	hit.collider.gameObject.animation["Daying_lying"].layer = 17;
	           		         	hit.collider.gameObject.animation.Play("Daying_lying",PlayMode.StopAll);
	           		         	// The kill is counted at 0.4 s, before removal at 0.5 s.
	           		         	Invoke("enemycounter",0.4f);
			   		         	Destroy(hit.collider.gameObject,0.5f);
							
							enemyLife=2;
							
						}
					}
					
					
					
					if(hit.collider.tag == "headrifle")//Headshot kills enemy in single stroke
					{
						// Disabling the head collider stops a second shot from scoring the same
						// head twice. enemyLife is not used for headshots.
						hit.collider.enabled = false;
						print(hit.collider.tag);
						// Both the current score and bestScore rise by 100 for each headshot.
						GameController.score+=100;
						GameController.bestScore += 100;
						print(GameController.score);
						audio.PlayOneShot(playerhitenemy);
						bloodEffect=(GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
	           			Destroy(bloodEffect,1.2f);
						// The popup appears 1.5 units above the hit point, turned 270 degrees
						// about the vertical axis.
						headshotEffect = (GameObject)Instantiate(headshotpopup,
						hit.point+new Vector3(0f,1.5f,0f),Quaternion.AngleAxis(270f,Vector3.up));	
						// The head collider sits six transforms below the enemy root, and that
						// root's tag picks the death animation.
						locateParent = hit.collider.transform.parent.parent.parent.parent.parent.parent.gameObject;
						if(locateParent.tag == "rifleenemy3"){
							
								locateParent.animation["Daying_on_back"].layer = 17;
	           		         	locateParent.animation.Play("Daying_on_back",PlayMode.StopAll);
	           		         	Invoke("enemycounter",0.5f);
			   		         	Destroy(locateParent,1.1f);
							
						}else if(locateParent.tag == "rifleenemy" || locateParent.tag == "rifleenemy2"){
							
							if(locateParent.name == "Enemy1a"){
								locateParent.animation["Daying_on_belt"].layer = 14;
	           		         	locateParent.animation.Play("Daying_on_belt",PlayMode.StopAll);
			   		         	Destroy(locateParent,2.7f);
			   		         	Invoke("enemycounter",0.5f);
							}else if(locateParent.name == "Enemy1b"){
								locateParent.animation["Daying_on_back"].layer = 15;
	           		         	locateParent.animation.Play("Daying_on_back",PlayMode.StopAll);
			   		         	Invoke("enemycounter",0.5f);
			   		         	Destroy(locateParent,1.1f);
							}
							
						}else if(locateParent.tag == "rifleenemy4"){
							
								locateParent.animation["Daying_lying"].layer = 17;
	           		         	locateParent.animation.Play("Daying_lying",PlayMode.StopAll);
	           		         	Invoke("enemycounter",0.4f);
			   		         	Destroy(locateParent,0.5f);
							
						}else if(locateParent.tag == "Hillrifleenemy" || locateParent.tag == "Hillrifleenemy2" || locateParent.tag == "Hillrifleenemy3"){
							
							if(locateParent.name == "Enemy1a"){
								locateParent.transform.rigidbody.constraints = RigidbodyConstraints.None;	
								locateParent.animation["Daying_on_belt"].layer = 12;
	           		         	locateParent.animation.Play("Daying_on_belt",PlayMode.StopAll);
	           		         	Invoke("enemycounter",0.5f);
			   		         	Destroy(locateParent,2.7f);
							}else if(locateParent.name == "Enemy1b"){
								locateParent.animation["Daying_on_back"].layer = 13;
								locateParent.animation.Play("Daying_on_back",PlayMode.StopAll);
								Invoke("enemycounter",0.5f);
								Destroy(locateParent,1f);
							}
						}
		                
					}
					
					if(hit.collider.tag == "headsoldier1")//Headshot kills enemy in single stroke
					{
						hit.collider.enabled = false;
						GameController.score+=100;
						GameController.bestScore += 100;
						audio.PlayOneShot(playerhitenemy);
						bloodEffect=(GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
	           			Destroy(bloodEffect,1.2f);
	           			headshotEffect = (GameObject)Instantiate(headshotpopup,
						hit.point+new Vector3(0f,1.5f,0f),Quaternion.AngleAxis(-270f,Vector3.up));
						// For soldiers, the head collider's direct parent is the tagged root.
						locateParent = hit.collider.transform.parent.gameObject;
						if(locateParent.tag == "soldier1"){
							
								locateParent.animation["Die"].layer = 51;
	           		         	locateParent.animation.Play("Die",PlayMode.StopAll);
			   		         	Invoke("enemycounter",0.5f);
			   		         	Destroy(locateParent,2f);
							
						}else 
						if(locateParent.tag == "soldier2"){
							
								locateParent.animation["Die"].layer = 51;
	           		         	locateParent.animation.Play("Die",PlayMode.StopAll);
			   		         	Invoke("enemycounter",0.5f);
			   		         	Destroy(locateParent,2f);
							
						}
					}
					
					 
					
					if(hit.collider.tag == "headgun")//Headshot kills enemy in single stroke
					{
						hit.collider.enabled = false;
						GameController.score+=100;
						GameController.bestScore += 100;
						print(GameController.score);
						audio.PlayOneShot(playerhitenemy);
						bloodEffect=(GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
	           			Destroy(bloodEffect,1.2f);
						headshotEffect = (GameObject)Instantiate(headshotpopup,
						hit.point+new Vector3(0f,1.5f,0f),Quaternion.AngleAxis(270f,Vector3.up));
						// Gun enemies' heads are also six levels below their root.
						locateParent = hit.collider.transform.parent.parent.parent.parent.parent.parent.gameObject;
						if(locateParent.tag == "gunenemy3"){
							
								locateParent.animation["MG_Die_on_back"].layer = 17;
	           		         	locateParent.animation.Play("MG_Die_on_back",PlayMode.StopAll);
	           		         	Invoke("enemycounter",0.5f);
			   		         	Destroy(locateParent,1f);
							
						}else if(locateParent.tag == "gunenemy" || locateParent.tag == "gunenemy2"){
							
							if(locateParent.name == "gunenemya"){
								locateParent.animation["MG_Die_on_back"].layer = 14;
	           		         	locateParent.animation.Play("MG_Die_on_back",PlayMode.StopAll);
			   		         	Invoke("enemycounter",0.5f);
			   		         	Destroy(locateParent,1f);
							}else if(locateParent.name == "gunenemyb"){
								locateParent.animation["MG_Die_on_belt"].layer = 15;
								locateParent.animation.Play("MG_Die_on_belt",PlayMode.StopAll);
								Invoke("enemycounter",0.5f);
								Destroy(locateParent,2.7f);
							}
							
						}else if(locateParent.tag == "gunenemy4"){
							
								locateParent.animation["MG_Die_belly"].layer = 17;
	           		         	locateParent.animation.Play("MG_Die_belly",PlayMode.StopAll);
	           		         	Invoke("enemycounter",0.5f);
			   		         	Destroy(locateParent,0.53f);
							
						}
						
					}
	                
	                // Each hit shows a 0.5 s explosion. heliLife is tracked per collider through
	                // hitsLeft, like enemyLife.
	                if(hit.collider.tag == "HeliEffct")
       			 	{
						print(hit.collider.name);
						// The clip plays at the camera's position, so it sounds at full volume
						// wherever the helicopter is.
						AudioSource.PlayClipAtPoint(explosionSound,cam.transform.position);
		                explosionHeliEffect=(GameObject)Instantiate(explosionHeli,hit.point,transform.rotation);
		                Destroy(explosionHeliEffect,0.5f);
		                // Two hits on the same helicopter destroy it.
		                heliLife--;
		                if(heliLife ==0)
						{
							// After the second hit, the object is removed almost at once and the
							// count resets for the next helicopter.
							hit.collider.enabled = false;
		                	Destroy(hit.collider.gameObject,0.01f);
		                	heliLife=2;
						}
						
						
		 		   	}
		 		   	
		 		   	// Surface tags only show an impact effect and play a sound; nothing takes
		 		   	// damage.
		 		   	if(hit.collider.tag == "boxes")
		                {
							audio.PlayOneShot(bullethitboxSound);
		               		woodEffect=(GameObject)Instantiate(prefabwood,hit.point,transform.rotation);
		           			Destroy(woodEffect,0.5f);	
						}
						
						// Terrain uses the box hit sound with a dust effect.
						if(hit.collider.tag == "Terrain")
		                {
							audio.PlayOneShot(bullethitboxSound);
		               		dustEffect=(GameObject)Instantiate(prefabdust,hit.point,transform.rotation);
		           			Destroy(dustEffect,0.5f);	
						}
						
						if(hit.collider.tag == "concrete")
		                {
		               		concreteEffect=(GameObject)Instantiate(prefabConcrete,hit.point,transform.rotation);
		           			Destroy(concreteEffect,0.3f);	
							audio.PlayOneShot(bullethitstoneSound);
						}
						
						if(hit.collider.tag == "sandbags")
		                {
		               		concreteEffect=(GameObject)Instantiate(prefabConcrete,hit.point,transform.rotation);
		           			Destroy(concreteEffect,0.3f);	
							audio.PlayOneShot(bullethitstoneSound);
						}
						
						if(hit.collider.tag == "metal")
		                {
		               		metalEffect=(GameObject)Instantiate(prefabMetal,hit.point,transform.rotation);
		           			Destroy(metalEffect,0.3f);	
							audio.PlayOneShot(bullethitmetalSound);
						}
						
						// Gun enemies follow the same two-hit rule. The name selects a back or
						// belt death, with removal at 1 s or 2.7 s.
						if(hit.collider.tag == "gunenemy" || hit.collider.tag == "gunenemy2")
	                {
						audio.PlayOneShot(playerhitenemy);
	               		bloodEffect = (GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
	           			Destroy(bloodEffect,1.2f);	
	           			enemyLife--;
					    if(enemyLife ==0)
						{
							hit.collider.enabled = false;
	           		        if(hit.collider.gameObject.name == "gunenemya"){
	           		         	hit.collider.gameObject.animation["MG_Die_on_back"].layer = 18;
	           		         	hit.collider.gameObject.animation.Play("MG_Die_on_back",PlayMode.StopAll);
			   		         	Invoke("enemycounter",0.5f);
			   		         	Destroy(hit.collider.gameObject,1f);
							}else if(hit.collider.gameObject.name == "gunenemyb"){
								hit.collider.gameObject.animation["MG_Die_on_belt"].layer = 22;
								hit.collider.gameObject.animation.Play("MG_Die_on_belt",PlayMode.StopAll);
								Invoke("enemycounter",0.5f);
								Destroy(hit.collider.gameObject,2.7f);
							}
							enemyLife=2;
							
						}
					}
					
					// gunenemy3 has no name check: every kill plays the back death.
					if(hit.collider.tag == "gunenemy3")
	                {
						audio.PlayOneShot(playerhitenemy);
	               		bloodEffect = (GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
	           			Destroy(bloodEffect,1.2f);	
	           			enemyLife--;
					    if(enemyLife ==0)
						{
							hit.collider.enabled = false;
	           		         	hit.collider.gameObject.animation["MG_Die_on_back"].layer = 19;
	           		         	hit.collider.gameObject.animation.Play("MG_Die_on_back",PlayMode.StopAll);
			   		         	Invoke("enemycounter",0.5f);
			   		         	Destroy(hit.collider.gameObject,1f);
							
							
							enemyLife=2;
							
						}
					}
						
						// The kill is counted at 0.5 s, just before removal at 0.53 s.
						if(hit.collider.tag == "gunenemy4")
	                {
						audio.PlayOneShot(playerhitenemy);
	               		bloodEffect = (GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
	           			Destroy(bloodEffect,1.2f);	
	           			enemyLife--;
					    if(enemyLife ==0)
						{
							hit.collider.enabled = false;
	           		         	hit.collider.gameObject.animation["MG_Die_belly"].layer = 20;
	           		         	hit.collider.gameObject.animation.Play("MG_Die_belly",PlayMode.StopAll);
			   		         	Invoke("enemycounter",0.5f);
			   		         	Destroy(hit.collider.gameObject,0.53f);
							enemyLife=2;
							
						}
					}
					
					// One body hit is enough here: enemyLife is not changed, the collider stays on
					// and no enemycounter call is queued.
					if(hit.collider.tag == "towerenemy")
	                {
						audio.PlayOneShot(playerhitenemy);
	               		bloodEffect = (GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
	           			Destroy(bloodEffect,1.2f);	
	           		         	hit.collider.gameObject.animation["Daying_on_belt"].layer = 21;
	           		         	hit.collider.gameObject.animation.Play("Daying_on_belt",PlayMode.StopAll);
			   		         	Destroy(hit.collider.gameObject,2.7f);
							
						}
					
		        }
		    }
	   	}
	      
	   
   }
   
   /// <summary>
   /// Refills the magazine and plays the reload animation and sound, but unlike the GUI reload it
   /// does not change magazines or PlayerPrefs.
   /// </summary>
   public virtual void Reload ()
   {
   		ammo=50;
		player.animation["Reload_"].layer = 8;
		player.animation.Play("Reload_",PlayMode.StopAll);
		audio.PlayOneShot(ReloadSound);
		
   }
   
   /// <summary>
   /// Takes one round unless a reload is playing; at 0 nothing changes, so ammo does not go
   /// negative here.
   /// </summary>
   public virtual void Shoot ()
   {
   		if(!player.animation.IsPlaying("Reload_") && ammo>0)
			ammo--;
   }
   
   /// <summary>
   /// Each kill queues one call, so kills in close succession are each counted.
   /// </summary>
   public virtual void enemycounter ()
   {
   		enemys.enemycount++;
   }

   /// <summary>
   /// Ends the button's large phase and puts myTimer back to 2, above the 1.5 threshold. Update
   /// invokes reset1 on every frame until the first reset lands, so several resets follow for about
   /// 0.5 s, each restoring 2. With one repaint per frame, an empty magazine gives about 0.5 s
   /// large and 1 s small per cycle.
   /// </summary>
   public virtual void reset ()
   {
   		reloadButtonSmall = true;
   		myTimer = 2f;
   }
   
   /// <summary>
   /// Together with reset, this turns reloadButtonSmall off for 0.5 s and then back on, giving
   /// the reload button's pulse.
   /// </summary>
   public virtual void reset1 ()
   {
   		reloadButtonSmall = false;
   		// Each call queues its own reset, so calls made on successive frames each set
   		// reloadButtonSmall back to true.
   		Invoke("reset",0.5f);
   		
   }
}
