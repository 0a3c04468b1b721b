/*
 * Shows a grenade button and throws a grenade along an arc at a target chosen by the player's
 * current patrol point. OnGUI draws nothing unless showGrenadeBtn is set and at least one enemy
 * under eight tags remains. A press sets isgrenade, snaps mainplayer to a fixed facing for the
 * scene and patrol index, plays the throw clip, and schedules throwGrenade 1.5 seconds later.
 * throwGrenade starts SimulateProjectile, which picks a target, enables its collider, spawns a
 * prefebG copy and moves it each frame until the computed flight time ends. The static flags are
 * reset in Start.
 */
using UnityEngine;
using System.Collections;

public class throwgranadenew : MonoBehaviour {
	/// <summary>
	/// Nothing in this class sets this true, so the button stays hidden until it is set from
	/// outside.
	/// </summary>
	public static bool showGrenadeBtn = false;
	public GameObject grenade;
	public AnimationClip gernadethru;
	public Transform mainplayer;
	private GameObject target;
	public GameObject grenadePostion;
	public GameObject prefebG;
	public GUISkin fireb;
	public Texture grenadeTexture;
	/// <summary>
	/// Set true on each button press and cleared here only by Start.
	/// </summary>
	public static  bool isgrenade =false;
	private Transform throwTarget;
	/// <summary>
	/// At 45 degrees, sin(2 * angle) is 1, which gives the longest range for a given launch speed
	/// in the formula used by SimulateProjectile.
	/// </summary>
	float firingAngle = 45.0f;
	float gravity = 9.8f;
	/// <summary>
	/// Indexed by the patrol point index. The chosen entry becomes the throw target and has its
	/// collider enabled.
	/// </summary>
	public Transform[] targetArray;
	public Texture hidebutton;
	// Use this for initialization
	public void Start () {
			// Static fields keep their values across scene loads, so both flags are cleared
			// whenever this component starts.
			showGrenadeBtn =false;
			isgrenade =false;
			// Layer 1 lets the throw clip play over clips on layer 0 of mainplayer.
			mainplayer.animation [gernadethru.name].layer = 1;
	}
	
	// Update is called once per frame
	public void Update () {


	}

	public void OnGUI(){

		if (showGrenadeBtn == false)
					return;
				// The enemies under all eight tags are counted again on every OnGUI call, which
				// can happen several times per frame.
				int enemyCount = GameObject.FindGameObjectsWithTag ("rifleenemy").Length +
			GameObject.FindGameObjectsWithTag ("rifleenemy2").Length +
			GameObject.FindGameObjectsWithTag ("rifleenemy3").Length +
			GameObject.FindGameObjectsWithTag ("rifleenemy4").Length +
			 GameObject.FindGameObjectsWithTag ("gunenemy").Length +
			 GameObject.FindGameObjectsWithTag ("gunenemy2").Length +
			 GameObject.FindGameObjectsWithTag ("gunenemy3").Length +
			 GameObject.FindGameObjectsWithTag ("gunenemy4").Length;
				// With no tagged enemies left, neither button is drawn.
				if (enemyCount.Equals (0))
						return;
		// True during the first second of every two, so this button blinks, e.g. shown at t = 4.3
		// s and hidden at t = 5.3 s.
		if (Time.time % 2 < 1) {
				
				// The button is square, with its side at 13% of screen width and placed at 80% and
				// 40% of the screen, e.g. at 1920×1080 it is 249.6 px at (1536, 432).
				if (GUI.Button (new Rect (Screen.width * .8f, Screen.height * 0.4f, Screen.width * .13f, Screen.width * .13f), grenadeTexture, fireb.customStyles[0])) {
			isgrenade=true;
						// Each scene reads its own patrol class; scene4, or an index above 4,
						// leaves the player's rotation unchanged.
						if(Application.loadedLevelName =="scene1"){
								if (PatrolBehavior.patrolPointIndex == 0) {
										mainplayer.transform.eulerAngles = new Vector3 (3.5f, 302.1996f, 0f);
								}
								if (PatrolBehavior.patrolPointIndex == 1) {
										mainplayer.transform.eulerAngles = new Vector3 (3.000001f, 248.6413f, 0f);
								}
								if (PatrolBehavior.patrolPointIndex == 2) {
										mainplayer.transform.eulerAngles = new Vector3 (5.750001f, 245.3843f, 0.0000002145228f);
								}
								if (PatrolBehavior.patrolPointIndex == 3) {
										mainplayer.transform.eulerAngles = new Vector3 (1.200001f, 292.7113f, -0.00000005337256f);
								}
								if (PatrolBehavior.patrolPointIndex == 4) {
										mainplayer.transform.eulerAngles = new Vector3 (0.4999982f, 335.6607f, 0.000000006670361f);
								}
						}else if(Application.loadedLevelName =="scene2"){
								if (patrolBehavior_player2.patrolPointIndex == 0) {
										mainplayer.transform.eulerAngles = new Vector3 (3.700001f, 44.88703f, 0f);
								}
								if (patrolBehavior_player2.patrolPointIndex == 1) {
										mainplayer.transform.eulerAngles = new Vector3 (3.6f, 51.81189f, 0f);
								}
								if (patrolBehavior_player2.patrolPointIndex == 2) {
										mainplayer.transform.eulerAngles = new Vector3 (1.2f, 116.6865f, 0f);
								}
								if (patrolBehavior_player2.patrolPointIndex == 3) {
										mainplayer.transform.eulerAngles = new Vector3 (8.700002f, 80.69196f, 0f);
								}
								if (patrolBehavior_player2.patrolPointIndex == 4) {
										mainplayer.transform.eulerAngles = new Vector3 (4.799999f, 57.44993f, 0f);
								}
						}else if(Application.loadedLevelName =="scene3"){
								if (patrolbehavior_player3.patrolPointIndex == 0) {
							mainplayer.transform.eulerAngles = new Vector3 (5.999996f, 170.4833f, 0f);
								}
								if (patrolbehavior_player3.patrolPointIndex == 1) {
										mainplayer.transform.eulerAngles = new Vector3 (7.8f, 230.4788f, 0f);
								}
								if (patrolbehavior_player3.patrolPointIndex == 2) {
							mainplayer.transform.eulerAngles = new Vector3 (358.2f, 171.5491f, 0f);
								}
								if (patrolbehavior_player3.patrolPointIndex == 3) {
										mainplayer.transform.eulerAngles = new Vector3 (0.6000022f, 104.6976f, 0f);
								}
								if (patrolbehavior_player3.patrolPointIndex == 4) {
										mainplayer.transform.eulerAngles = new Vector3 (4.200001f, 134.8408f, -0.0000002140182f);
								}
						}
			mainplayer.animation.Play (gernadethru.name);
			// The grenade spawns 1.5 s after the press, while the throw clip plays; each press
			// schedules another throw.
			Invoke("throwGrenade",1.5f);
					
			
						}

				}

		// Same rectangle with the hidebutton texture, drawn outside the blink check, so it appears
		// on every call that passes the two early returns. A press runs the same steps as the
		// blinking button.
		if (GUI.Button (new Rect (Screen.width * .8f, Screen.height * 0.4f, Screen.width * .13f, Screen.width * .13f), hidebutton, fireb.customStyles[0])) {
			isgrenade=true;
			if(Application.loadedLevelName =="scene1"){
				if (PatrolBehavior.patrolPointIndex == 0) {
					mainplayer.transform.eulerAngles = new Vector3 (3.5f, 302.1996f, 0f);
				}
				if (PatrolBehavior.patrolPointIndex == 1) {
					mainplayer.transform.eulerAngles = new Vector3 (3.000001f, 248.6413f, 0f);
				}
				if (PatrolBehavior.patrolPointIndex == 2) {
					mainplayer.transform.eulerAngles = new Vector3 (5.750001f, 245.3843f, 0.0000002145228f);
				}
				if (PatrolBehavior.patrolPointIndex == 3) {
					mainplayer.transform.eulerAngles = new Vector3 (1.200001f, 292.7113f, -0.00000005337256f);
				}
				if (PatrolBehavior.patrolPointIndex == 4) {
					mainplayer.transform.eulerAngles = new Vector3 (0.4999982f, 335.6607f, 0.000000006670361f);
				}
			}else if(Application.loadedLevelName =="scene2"){
				if (patrolBehavior_player2.patrolPointIndex == 0) {
					mainplayer.transform.eulerAngles = new Vector3 (3.700001f, 44.88703f, 0f);
				}
				if (patrolBehavior_player2.patrolPointIndex == 1) {
					mainplayer.transform.eulerAngles = new Vector3 (3.6f, 51.81189f, 0f);
				}
				if (patrolBehavior_player2.patrolPointIndex == 2) {
					mainplayer.transform.eulerAngles = new Vector3 (1.2f, 116.6865f, 0f);
				}
				if (patrolBehavior_player2.patrolPointIndex == 3) {
					mainplayer.transform.eulerAngles = new Vector3 (8.700002f, 80.69196f, 0f);
				}
				if (patrolBehavior_player2.patrolPointIndex == 4) {
					mainplayer.transform.eulerAngles = new Vector3 (4.799999f, 57.44993f, 0f);
				}
			}else if(Application.loadedLevelName =="scene3"){
				if (patrolbehavior_player3.patrolPointIndex == 0) {
					mainplayer.transform.eulerAngles = new Vector3 (5.999996f, 170.4833f, 0f);
				}
				if (patrolbehavior_player3.patrolPointIndex == 1) {
					mainplayer.transform.eulerAngles = new Vector3 (7.8f, 230.4788f, 0f);
				}
				if (patrolbehavior_player3.patrolPointIndex == 2) {
					mainplayer.transform.eulerAngles = new Vector3 (358.2f, 171.5491f, 0f);
				}
				if (patrolbehavior_player3.patrolPointIndex == 3) {
					mainplayer.transform.eulerAngles = new Vector3 (0.6000022f, 104.6976f, 0f);
				}
				if (patrolbehavior_player3.patrolPointIndex == 4) {
					mainplayer.transform.eulerAngles = new Vector3 (4.200001f, 134.8408f, -0.0000002140182f);
				}
			}
			mainplayer.animation.Play (gernadethru.name);
			Invoke("throwGrenade",1.5f);
			
			
		}
	}
	
	/// <summary>
	/// Started by name, so each call runs its own independent SimulateProjectile coroutine.
	/// </summary>
	public void throwGrenade(){
	
		StartCoroutine ("SimulateProjectile");

	}

	public IEnumerator SimulateProjectile()
	{
					// Scene1 uses indices 0 to 7 and the other scenes 0 to 4, so targetArray must
					// hold that many entries. Any other index keeps the previous throwTarget, which is
					// null before the first throw.
					if(Application.loadedLevelName =="scene1"){
							if (PatrolBehavior.patrolPointIndex == 0) {
									throwTarget = targetArray [0];
									targetArray [0].collider.enabled = true;
							}
							if (PatrolBehavior.patrolPointIndex == 1) {
									throwTarget = targetArray [1];
									targetArray [1].collider.enabled = true;
							}
							if (PatrolBehavior.patrolPointIndex == 2) {
									throwTarget = targetArray [2];
									targetArray [2].collider.enabled = true;
							}
							if (PatrolBehavior.patrolPointIndex == 3) {
									throwTarget = targetArray [3];
									targetArray [3].collider.enabled = true;
							}
							if (PatrolBehavior.patrolPointIndex == 4) {
									throwTarget = targetArray [4];
									targetArray [4].collider.enabled = true;
							}
							if (PatrolBehavior.patrolPointIndex == 5) {
									throwTarget = targetArray [5];
									targetArray [5].collider.enabled = true;
							}
							if (PatrolBehavior.patrolPointIndex == 6) {
									throwTarget = targetArray [6];
									targetArray [6].collider.enabled = true;
							}
							if (PatrolBehavior.patrolPointIndex == 7) {
									throwTarget = targetArray [7];
									targetArray [7].collider.enabled = true;
							}
					}else if(Application.loadedLevelName =="scene2"){
							if (patrolBehavior_player2.patrolPointIndex == 0) {
									throwTarget = targetArray [0];
									targetArray [0].collider.enabled = true;
							}
							if (patrolBehavior_player2.patrolPointIndex == 1) {
									throwTarget = targetArray [1];
									targetArray [1].collider.enabled = true;
							}
							if (patrolBehavior_player2.patrolPointIndex == 2) {
									throwTarget = targetArray [2];
									targetArray [2].collider.enabled = true;
							}
							if (patrolBehavior_player2.patrolPointIndex == 3) {
									throwTarget = targetArray [3];
									targetArray [3].collider.enabled = true;
							}
							if (patrolBehavior_player2.patrolPointIndex == 4) {
									throwTarget = targetArray [4];
									targetArray [4].collider.enabled = true;
							}
					}else if(Application.loadedLevelName =="scene3"){
							if (patrolbehavior_player3.patrolPointIndex == 0) {
									throwTarget = targetArray [0];
									targetArray [0].collider.enabled = true;
							}
							if (patrolbehavior_player3.patrolPointIndex == 1) {
									throwTarget = targetArray [1];
									targetArray [1].collider.enabled = true;
							}
							if (patrolbehavior_player3.patrolPointIndex == 2) {
									throwTarget = targetArray [2];
									targetArray [2].collider.enabled = true;
							}
							if (patrolbehavior_player3.patrolPointIndex == 3) {
									throwTarget = targetArray [3];
									targetArray [3].collider.enabled = true;
							}
							if (patrolbehavior_player3.patrolPointIndex == 4) {
									throwTarget = targetArray [4];
									targetArray [4].collider.enabled = true;
							}
					}

			// Each throw moves its own grenade, so a second throw does not take over the first.
			GameObject thrownGrenade = Instantiate(prefebG, grenadePostion.transform.position, grenadePostion.transform.rotation) as GameObject;

					print(thrownGrenade);

					thrownGrenade.transform.position = grenadePostion.transform.position;

					// Straight-line distance, including any height difference to the target.
					float target_Distance = Vector3.Distance(thrownGrenade.transform.position, throwTarget.position );
					
					// This computes distance * gravity / sin(2 * angle), the squared launch speed
					// from the range formula, e.g. 10 units at 45 degrees gives 98.
					float projectile_Velocity = target_Distance / (Mathf.Sin(2 * firingAngle * Mathf.Deg2Rad) / gravity);
					
					// The square root gives the launch speed, e.g. √98 ≈ 9.9, so Vx and Vy are
					// both about 7.0 at 45 degrees.
					float Vx = Mathf.Sqrt(projectile_Velocity) * Mathf.Cos(firingAngle * Mathf.Deg2Rad);
					float Vy = Mathf.Sqrt(projectile_Velocity) * Mathf.Sin(firingAngle * Mathf.Deg2Rad);
					
					// Flight time is distance over horizontal speed, e.g. 10 / 7.0 ≈ 1.43 s.
					float flightDuration = target_Distance / Vx;

					// Facing the target makes Translate's z axis point at it, with y along the
					// grenade's own up.
					thrownGrenade.transform.rotation = Quaternion.LookRotation(throwTarget.position - thrownGrenade.transform.position);
					
					float elapse_time = 0;
					
					while (elapse_time < flightDuration)
					{
							// Translate works in local space: vertical speed Vy / 1.6 − gravity *
							// t, e.g. 4.375 at t = 0, falls to zero near 0.45 s and then descends,
							// while forward speed stays at Vx * 1.65.
							thrownGrenade.transform.Translate(0, (Vy/1.6f - (gravity * elapse_time))* Time.deltaTime, Vx * 1.65f * Time.deltaTime);
							elapse_time += Time.deltaTime;
							
							// Yielding null resumes on the next frame, so motion follows
							// Time.deltaTime. The loop ends by elapsed time rather than on
							// contact, and this coroutine does not destroy the grenade.
							yield return null;
					}

	}

	
	
	public void Main () {
	}
}
