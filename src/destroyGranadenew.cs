/*
 * Makes a grenade explode when it collides with an object tagged grenadehitpoint, and removes
 * tagged enemies shortly afterwards. The collision spawns the explosion and effect prefabs, plays
 * the sound and schedules a chain of calls. enemyDeath1 queues playam after 1 s and playam2 after
 * 1.5 s, while moveEnemyToNext sets both static moveEnemyForward flags after 1 s. playam and
 * playam2 find enemies by tag, play a clip chosen by the object's name and destroy that enemy
 * after a delay.
 */
using UnityEngine;

[System.Serializable]
public class destroyGranadenew : MonoBehaviour
{
    public GameObject explosion;
    GameObject explosionEffect1;
    public Camera cam;
    public GameObject bombEffect1;

    GameObject[] enemyArray1;
    GameObject[] enemyArray2;
    GameObject[] enemyArray3;
    GameObject enemy;

    string nameToAdd;

    public AudioClip grenadeSound;

    public Transform cam2;


    public GameObject circlebound;
    public GameObject circlebound2;
    public GameObject circlebound3;
    public GameObject circlebound4;
    public GameObject circlebound5;
    public GameObject circlebound6;
    public GameObject circlebound7;
    public GameObject circlebound8;

    /// <summary>
    /// Static and shared by all grenades; Start resets both flags and moveEnemyToNext sets both.
    /// </summary>
    public static bool moveEnemyForward;
    public static bool moveEnemyForward2;  

    public virtual void Start()
    {
		nameToAdd = "Enemy7a";

		moveEnemyForward = false;
		moveEnemyForward2 = false;
        
       
    }


    public virtual void Update()
    {
    }


    public virtual void OnGUI()
    {
    }


    public virtual void OnCollisionEnter(Collision hit)
    {
        print("collision");
        // Collisions with any other tag only print.
        if (hit.gameObject.tag == "grenadehitpoint")
        {
         
            // Stops further contacts between the grenade and this hit point.
            Physics.IgnoreCollision(hit.collider, collider);

            print(hit.gameObject.name);
            
            
            GameObject explosionPrefabObj = Instantiate(explosion, transform.position, Quaternion.identity) as GameObject;
            Destroy(explosionPrefabObj, 20f);           

            
            explosionEffect1 = Instantiate(bombEffect1, transform.position, Quaternion.identity) as GameObject;
            Invoke("moveEnemyToNext", 1);
            Destroy(explosionEffect1, 5f); 
            
            audio.PlayOneShot(grenadeSound);

            // Invoke with a 0 delay still defers enemyDeath1 to a later frame. The calls it
            // schedules at 1 s and 1.5 s both fire before the grenade is destroyed at 4 s.
            Invoke("enemyDeath1", 0);
            // Removes this grenade after 4 s.
            Destroy(gameObject,4);
        }
    }

	public virtual void playsound()
	{
	}

	public virtual void enemyDeath1()
	{
		Invoke("playam", 1f);
		Invoke("playam2", 1.5f);
	}

	public virtual void playam2()
	{
	    enemyArray2 = GameObject.FindGameObjectsWithTag("gunenemy");

		foreach (GameObject enemy in enemyArray2)
		{
			if (enemyArray2 == null)
				return;

			// Layers 21 and 22 are set on every gunenemy, but only objects named gunenemya or
			// gunenemyb play a clip and are destroyed after 1 s.
			enemy.animation["MG_Die_on_back"].layer = 21;
			enemy.animation["MG_Die_on_belt"].layer = 22;

			if (enemy.gameObject.name == "gunenemya")
			{
				enemy.gameObject.animation.Play("MG_Die_on_back", PlayMode.StopAll);
				Destroy(enemy.gameObject, 1f);				
			}

			else if (enemy.gameObject.name == "gunenemyb")
			{
				enemy.gameObject.animation.Play("MG_Die_on_belt", PlayMode.StopAll);
				Destroy(enemy.gameObject, 1f);
			}

			
		}

		
	}

	public virtual void moveEnemyToNext()
	{
        moveEnemyForward = true;
		moveEnemyForward2 = true;
	}

	public virtual void playam3()
	{
		// Every rifleenemy3 object plays Daying_on_back on layer 23 and is destroyed after 1.1 s.
		enemyArray3 = GameObject.FindGameObjectsWithTag("rifleenemy3");

		foreach (GameObject enemy in enemyArray3)
		{
			if (enemyArray3 == null)
				return;

			enemy.animation["Daying_on_back"].layer = 23;

			enemy.gameObject.animation.Play("Daying_on_back", PlayMode.StopAll);
			Destroy(enemy.gameObject, 1.1f);
		}
	}

    public virtual void playam()
    {
        enemyArray1 = GameObject.FindGameObjectsWithTag("rifleenemy");

        foreach(GameObject enemy in enemyArray1)
        {
            if (enemyArray1 == null)
                return;

            // Enemy1a plays Daying_on_belt and is destroyed after 2.7 s, and Enemy1b plays
            // Daying_on_back and is destroyed after 1.1 s. Other rifleenemy objects only get their
            // layers set. PlayMode.StopAll halts the other clips first.
            enemy.animation["Daying_on_belt"].layer = 19;
            enemy.animation["Daying_on_back"].layer = 20;

            if (enemy.gameObject.name == "Enemy1a")
            {
                enemy.gameObject.animation.Play("Daying_on_belt", PlayMode.StopAll);
				Destroy(enemy.gameObject, 2.7f);
            }
            else if (enemy.gameObject.name == "Enemy1b")
            {
                enemy.gameObject.animation.Play("Daying_on_back", PlayMode.StopAll);
				Destroy(enemy.gameObject, 1.1f);
            }
        }
    }
}
