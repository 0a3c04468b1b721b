/*
 * Runs the same arrival sequence as the car for a jeep. The jeep backs along its local Z, and
 * LateUpdate keeps it on the terrain surface. At "trigger1" a brake sound plays. At "pt1" the jeep
 * stops, raises the static wheelsStopped flag and spawns four dust effects that expire after 3
 * seconds. It also holds customcamera2.SecondaryView on during the 2 seconds before the player is
 * placed on the terrain. After the reload, playerMove hides an object named "body", enables the
 * player's scripts and the enemies, and switches to cam2.
 */
using UnityEngine;


[System.Serializable]
public class move_jeep: MonoBehaviour
{
private float speed = 5.0f;
public GameObject player;
public GameObject marineTrooperModel;
public Camera cam1;
public Camera cam2;
public GameObject[] wheels;
private float wheelRadius = 2; 
private bool zoomIt = false;
[System.NonSerialized]
public static bool wheelsStopped;
public GameObject car;
public GameObject enemies1;
public AudioClip carAudio;


public AudioClip brakeAudio;
public AudioClip ReloadSound;


GameObject dustEffect1;
GameObject dustEffect2;
GameObject dustEffect3;
GameObject dustEffect4;
public GameObject PrefabDust;

void Start()
{

Time.timeScale = 1;
player.SetActive(false);
zoomIt = false;
// The static flag outlives this object, so Start clears it for each run.
wheelsStopped = false;
GameController.hideBullets = true;
patrolbehavior_player3.showFirebutton = false;
if(PlayerPrefs.GetString("SoundOn")=="False")
	AudioListener.volume = 0;
else
	{
	PlayerPrefs.SetString("SoundOn","True");
	AudioListener.volume = 1.0f;
	}
audio.PlayOneShot(carAudio, 2.0f);
}



void Update()
{
 // The vector (0, 0, -3) times speed 5 gives 15 units per second along local negative Z.
 transform.Translate(new Vector3(0, 0, -3.0f) * Time.deltaTime*speed);
if(zoomIt) 
  cam2.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 50f, Time.deltaTime*4);
}


void OnTriggerEnter(Collider collider)
{

if (collider.gameObject.name == "trigger1")
	{
	audio.PlayOneShot(brakeAudio, 2.0f);
	}
if (collider.gameObject.tag == "pt1") 
  {
  	speed = 0;
  	wheelsStopped = true;
  	dustEffect1  = (GameObject) Instantiate(PrefabDust, collider.transform.position,collider.transform.rotation);
  	// Uses the wheels array as assigned in the inspector, which needs at least four entries.
  	// Indexes 1 to 3 get dust; the first effect sits at the trigger itself.
  	dustEffect2  = (GameObject) Instantiate(PrefabDust, wheels[2].transform.position,wheels[2].transform.rotation);
  	dustEffect3  = (GameObject) Instantiate(PrefabDust, wheels[3].transform.position,wheels[3].transform.rotation);
  	dustEffect4  = (GameObject) Instantiate(PrefabDust, wheels[1].transform.position,wheels[1].transform.rotation);
    Destroy(dustEffect1, 3);
    Destroy(dustEffect2, 3);
    Destroy(dustEffect3, 3);
    Destroy(dustEffect4, 3);
    // The secondary view stays on only for the 2 second pause, and setActiveplayer turns it off.
    customcamera2.SecondaryView = true;
  	Invoke("setActiveplayer", 2.0f);
  	
   }
   
}

void setActiveplayer()
{
	marineTrooperModel.SetActive(false);
     	player.SetActive(true);
customcamera2.SecondaryView = false;
// The player keeps its x and z but takes the terrain height sampled at the jeep's position.
player.transform.position = new Vector3 (player.transform.position.x, Terrain.activeTerrain.SampleHeight(transform.position), player.transform.position.z);
	Invoke("playPlayerAnim", 0.5f);
}

void LateUpdate()
{
  // LateUpdate runs after Update's move, so each frame ends with the jeep at the terrain height of
  // its new x and z.
  transform.position = new Vector3(transform.position.x,Terrain.activeTerrain.SampleHeight(transform.position),transform.position.z);
}

void playPlayerAnim()
{

 player.animation["Reload_"].layer = 1;
 player.animation.Play("Reload_");		
 audio.PlayOneShot(ReloadSound);
	Invoke("playerMove", 4.0f);

 			 
}

void setActiveCamera()
{
	cam2.gameObject.SetActive(false);
	cam1.gameObject.SetActive(true);
}

void playerMove()
{
    		// GameObject.Find searches only active objects, so an object named "body" must be
    		// active at this point.
    		GameObject.Find("body").SetActive(false);
		((patrolbehavior_player3)player.GetComponentInChildren(typeof(patrolbehavior_player3))).enabled = true;
		((rotationlimit)player.GetComponentInChildren(typeof(rotationlimit))).enabled = true;
		enemies1.SetActive(true);
		cam1.gameObject.SetActive(false);
		cam2.gameObject.SetActive(true); 
}
}
