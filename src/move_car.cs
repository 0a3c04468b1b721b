/*
 * Moves a vehicle forward at a fixed speed with its wheels spinning to match, until it enters a
 * trigger tagged "pt1". A chain of Invoke calls then brings the player in. After 2 seconds
 * setActiveplayer shows the player, 0.5 seconds later the reload animation and sound play, and 4
 * seconds after that playerMove turns on the player's patrol and rotation scripts, the enemies and
 * the helicopter, and switches from cam2 to cam1.
 */
using UnityEngine;


[System.Serializable]
public class move_car: MonoBehaviour
{
private float speed = 4.0f;
public GameObject player;
public Camera cam1;
public Camera cam2;
public GameObject[] wheels;
private float wheelRadius = 2; 
private bool zoomIt = false;
public GameObject car;
public GameObject enemies1;
public GameObject heli;
public AudioClip ReloadSound;
public AudioClip carAudio;
void Start()
{

Time.timeScale = 1;
player.SetActive(false);
zoomIt = false;
GameController.hideBullets = true;
patrolBehavior_player2.showFirebutton = false;
// Any value other than "False", including a missing key, counts as on and is written back as
// "True".
if(PlayerPrefs.GetString("SoundOn")=="False")
	AudioListener.volume = 0;
else
	{
	PlayerPrefs.SetString("SoundOn","True");
	AudioListener.volume = 1.0f;
	}
// The engine sound starts once, as the jeep's does.
audio.PlayOneShot(carAudio, 2.0f);
}

void Update ()
{
  // Wheels are found by tag every frame, so any object tagged "wheel" in the scene spins.
  wheels = GameObject.FindGameObjectsWithTag("wheel");       
  
  // The vehicle moves once a frame at its speed; the loop below only turns the wheels.
  transform.Translate(0, 0, Time.deltaTime * speed);
  for ( int i = 0; i < wheels.Length; i++ )
  {

var speedValue = speed * Time.deltaTime; 
var rotationValue = speedValue / wheelRadius; 
var degreeValue = rotationValue * Mathf.Rad2Deg;
  
  wheels[i].transform.Rotate( degreeValue , 0, 0);
   }
   
   if(zoomIt) 
  	cam2.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 50f, Time.deltaTime*4);
}

void OnTriggerEnter(Collider collider)
{
  if (collider.gameObject.tag == "pt1") 
  {
  // Only the volume is cut; this silences the engine sound started in Start.
  audio.volume = 0;
  	speed =0;
  	// The car waits here for 2 seconds before the player appears.
  	Invoke("setActiveplayer", 2.0f);
   }
}

void setActiveplayer()
{

   player.SetActive(true);
   player.transform.position = new Vector3 (player.transform.position.x, player.transform.position.y, player.transform.position.z);
	Invoke("playPlayerAnim", 0.5f);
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

	((patrolBehavior_player2)player.GetComponentInChildren(typeof(patrolBehavior_player2))).enabled = true;
	((rotationlimit)player.GetComponentInChildren(typeof(rotationlimit))).enabled = true;
	enemies1.SetActive(true);
	heli.SetActive(true);
cam2.gameObject.SetActive(false);
cam1.gameObject.SetActive(true);
	
}

}
