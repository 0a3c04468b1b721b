/*
 * Moves a projectile straight ahead every frame. When it collides with something, it spawns an
 * explosion and destroys each tagged enemy that lies within a radius set by the scene. Start sets
 * that radius (mindist) and creates the lists. Update moves the object and searches for every
 * enemy tag group again, so the arrays hold what was found in the most recent frame.
 * OnCollisionEnter reads those arrays and measures each enemy's distance from the explosion clone;
 * enemies inside the radius are recorded in countArray1, switched to a death animation on a chosen
 * layer and destroyed after a delay.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class movetowards : MonoBehaviour
{	
	/// <summary>
	/// Explosion prefab cloned at the impact point; the clone, kept in explosioneffect, is the
	/// centre for every distance check in OnCollisionEnter.
	/// </summary>
	public GameObject prefebexplosion;
	private GameObject explosioneffect;
	/// <summary>
	/// Per-tag snapshots of enemies, refilled in every Update by FindGameObjectsWithTag; each array
	/// is scanned by its own loop in OnCollisionEnter.
	/// </summary>
	private GameObject [] rifleenemies;
	private GameObject[] rifleenemies2;
	private GameObject [] gunenemies;
	private GameObject[] gunenemies2;
	private GameObject [] rifleenemies3;
	private GameObject [] gunenemies3;
	private GameObject [] rifleenemies4;
	private GameObject [] gunenemies4;
	private GameObject[] Hillrifleenemy1;
	private GameObject[] Hillrifleenemy2;
	private GameObject[] Hillrifleenemy3;
	private GameObject[] soldierenemies; 
	private GameObject[] soldierenemies2; 
	/// <summary>
	/// explosionsound plays once per impact, while playerhitenemy plays once for each enemy caught,
	/// so a blast that catches three enemies starts three overlapping copies.
	/// </summary>
	public AudioClip explosionsound;
	public AudioClip playerhitenemy;
	public Camera cam;
	
	/// <summary>
	/// The loop index and the last measured distance are shared by every scan loop and overwritten
	/// by each loop in turn; being public, they also appear in the Inspector.
	/// </summary>
	public int i1;
	public float dist;
	
	
	/// <summary>
	/// Of these lists, only countArray1 is written in the code here: each enemy found inside the
	/// radius, from any group, is appended to it.
	/// </summary>
	private ArrayList countArray1;
	private ArrayList countArray2;
	private ArrayList countArray3;
	private ArrayList countArray4;
	private ArrayList countArray5;
	private ArrayList countArray6;
	private ArrayList countArray7;
	private ArrayList countArray8;
	private ArrayList countArray9;
	private ArrayList countArray10;
	private ArrayList countArray11;
	 private ArrayList countArray12;
	 private ArrayList countArray13;
// Use this for initialization
	public int j;
	/// <summary>
	/// Blast radius in world units, tested with a strict less-than, so an enemy exactly mindist
	/// away is not caught.
	/// </summary>
	public int mindist;
	public virtual void  Start ()
	{
		
		// The lists have to exist before the first collision, because OnCollisionEnter calls Add
		// on countArray1.
		countArray1 = new ArrayList();
		countArray2 = new ArrayList();
		countArray3 = new ArrayList();
		countArray4 = new ArrayList();
		countArray5 = new ArrayList();
		countArray6 = new ArrayList();
		countArray7 = new ArrayList();
		countArray8 = new ArrayList();
		countArray9 = new ArrayList();
		countArray10 = new ArrayList();
		countArray11 = new ArrayList();
		countArray12 = new ArrayList();
		countArray13 = new ArrayList();
		
		// scene3 uses a radius of 25 and every other scene uses 10; each scan loop in
		// OnCollisionEnter reads this value.
		if (Application.loadedLevelName=="scene3")
		{
			
			mindist = 25;

		}	
		else
			mindist = 10;
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		// 20 units per second scaled by frame time; at 50 fps deltaTime is 0.02, so the object
		// moves 0.4 units this frame along its own forward axis.
		float animatespeed = 20 * Time.deltaTime;
		
		transform.Translate(Vector3.forward * animatespeed);
		
		// Each tag is searched across the whole scene every frame, so enemies spawned or destroyed
		// since the last frame are taken into account at the next collision.
		rifleenemies = GameObject.FindGameObjectsWithTag("rifleenemy"); 
		rifleenemies2 = GameObject.FindGameObjectsWithTag("rifleenemy2"); 
		gunenemies = GameObject.FindGameObjectsWithTag("gunenemy");
		gunenemies2 = GameObject.FindGameObjectsWithTag("gunenemy2");
		
		rifleenemies3 = GameObject.FindGameObjectsWithTag("rifleenemy3"); 
		gunenemies3 = GameObject.FindGameObjectsWithTag("gunenemy3");
		rifleenemies4 = GameObject.FindGameObjectsWithTag("rifleenemy4"); 
		gunenemies4 = GameObject.FindGameObjectsWithTag("gunenemy4");
		
		soldierenemies =  GameObject.FindGameObjectsWithTag("soldier1");
		soldierenemies2 =  GameObject.FindGameObjectsWithTag("soldier2");
		
		Hillrifleenemy1 = GameObject.FindGameObjectsWithTag("Hillrifleenemy");
		Hillrifleenemy2 = GameObject.FindGameObjectsWithTag("Hillrifleenemy2");
		Hillrifleenemy3 = GameObject.FindGameObjectsWithTag("Hillrifleenemy3");
		
	}
	
	/// <summary>
	/// Runs on each contact. It zeroes the trail lifetime so the trail vanishes while the object
	/// lingers, ignores the D_Terrain collider in scene3, and spawns the explosion. Only after that
	/// does it scan the enemy groups, since every distance is measured from the explosion clone.
	/// </summary>
	public virtual void  OnCollisionEnter (Collision col)
	{
		((TrailRenderer)gameObject.GetComponentInChildren(typeof(TrailRenderer))).time = 0;
		
		if(Application.loadedLevelName=="scene3"&&col.gameObject.name=="D_Terrain")
			{
			// IgnoreCollision applies only to this pair of colliders, so further contacts with
			// that terrain no longer raise this callback during the four seconds before removal.
			Physics.IgnoreCollision(col.gameObject.collider,collider);
			}
		
		
		// The clone takes the projectile's current position and rotation, so the scan centre is
		// the impact point.
		explosioneffect = (GameObject)Instantiate(prefebexplosion, transform.position, transform.rotation);
		// The explosion clone is removed after 5 seconds, one second after the projectile itself.
		Destroy(explosioneffect, 5.0f);
		audio.PlayOneShot(explosionsound);
		
		// This rocket is destroyed 4 seconds after it hits.
		Destroy(gameObject, 4);
		
		//enemy objects
		i1 = 0;
		// Every group follows the same pattern: measure, compare with mindist, record, animate,
		// then schedule destruction. In this group, objects named other than Enemy1a or Enemy1b
		// are still added to countArray1 but are neither animated nor destroyed.
		while (i1 < rifleenemies.Length)
		{
			dist = Vector3.Distance(explosioneffect.transform.position, rifleenemies[i1].transform.position);
			
			
			
			// Same as dist < mindist; with mindist 10, an enemy 9.9 away is caught and one 10.0
			// away is not.
			if (!(dist >= mindist))
			{
				countArray1.Add(rifleenemies[i1]);
				
				if (rifleenemies[i1].gameObject.name== "Enemy1a")
				{
					// Putting the death clip on a higher layer gives it priority over clips on
					// lower layers; Play with StopAll then stops every other clip on that object.
					rifleenemies[i1].animation["Daying_on_belt"].layer = 14;
					rifleenemies[i1].gameObject.animation.Play("Daying_on_belt", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					// The enemy stays alive for 2.7 seconds, giving the clip time to play before
					// the object is removed; the Enemy1b branch waits 1.1 seconds.
					Destroy(rifleenemies[i1],2.7f);
				}
				
				else if (rifleenemies[i1].name == "Enemy1b")
				{
						
					
					rifleenemies[i1].animation["Daying_on_back"].layer = 15;
					rifleenemies[i1].animation.Play("Daying_on_back", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					Destroy(rifleenemies[i1],1.1f);
					
					
					
				}
				
			}
			
			i1++;	
			
		}
		
		i1 = 0;
		// Second rifle group, with the same name branches, layers 14 and 15, and delays as the
		// first.
		while (i1 < rifleenemies2.Length)
		{
			dist = Vector3.Distance(explosioneffect.transform.position, rifleenemies2[i1].transform.position);
			
			
			
			if (!(dist >= mindist))
			{
				countArray1.Add(rifleenemies2[i1]);
				if (rifleenemies2[i1].gameObject.name== "Enemy1a")
				{
					rifleenemies2[i1].animation["Daying_on_belt"].layer = 14;
					rifleenemies2[i1].gameObject.animation.Play("Daying_on_belt", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					Destroy(rifleenemies2[i1],2.7f);
				}
				
				else if (rifleenemies2[i1].name == "Enemy1b")
				{
						
					
					rifleenemies2[i1].animation["Daying_on_back"].layer = 15;
					rifleenemies2[i1].animation.Play("Daying_on_back", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					Destroy(rifleenemies2[i1],1.1f);
					
					
					
				}
				
			}
			
			i1++;	
			
		}
		
		i1 = 0;
		// Machine-gun groups branch on the names gunenemya and gunenemyb, using layers 18 and 22
		// and removing the object after 1.0 or 2.7 seconds. Other names are only recorded.
		while (i1 < gunenemies.Length)
		{
			dist = Vector3.Distance(explosioneffect.transform.position, gunenemies[i1].transform.position);
			if (!(dist >= mindist))
			{
				countArray1.Add(gunenemies[i1]);
				if (gunenemies[i1].gameObject.name== "gunenemya")
				{
					gunenemies[i1].gameObject.animation["MG_Die_on_back"].layer = 18;
					gunenemies[i1].gameObject.animation.Play("MG_Die_on_back", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					Destroy(gunenemies[i1].gameObject, 1.0f);
				}	
				else if (gunenemies[i1].gameObject.name== "gunenemyb")
				{
					gunenemies[i1].gameObject.animation["MG_Die_on_belt"].layer = 22;
					gunenemies[i1].gameObject.animation.Play("MG_Die_on_belt", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					Destroy(gunenemies[i1].gameObject, 2.7f);
				}	
				
				
				
			}
			
			i1++;	
			
		}
		
		i1 = 0;
		while (i1 < gunenemies2.Length)
		{
			dist = Vector3.Distance(explosioneffect.transform.position, gunenemies2[i1].transform.position);
			if (!(dist >= mindist))
			{
				countArray1.Add(gunenemies2[i1]);
				if (gunenemies2[i1].gameObject.name== "gunenemya")
				{
					gunenemies2[i1].gameObject.animation["MG_Die_on_back"].layer = 18;
					gunenemies2[i1].gameObject.animation.Play("MG_Die_on_back", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					Destroy(gunenemies2[i1].gameObject, 1.0f);
				}
				else if (gunenemies2[i1].gameObject.name== "gunenemyb")
				{
					gunenemies2[i1].gameObject.animation["MG_Die_on_belt"].layer = 22;
					gunenemies2[i1].gameObject.animation.Play("MG_Die_on_belt", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					Destroy(gunenemies2[i1].gameObject, 2.7f);
				}	
			}
			
			i1++;	
			
		}
		
		
		
		
		
		
		
		
		
		i1 = 0;
		// No name check here: every caught member of this group plays Daying_on_back on layer 16
		// and is removed after 1.1 seconds.
		while (i1 < rifleenemies3.Length)
		{
			dist = Vector3.Distance(explosioneffect.transform.position, rifleenemies3[i1].transform.position);
			
			
			
			if (!(dist >= mindist))
			{
				countArray1.Add(rifleenemies3[i1]);
				rifleenemies3[i1].gameObject.animation["Daying_on_back"].layer = 16;
				rifleenemies3[i1].gameObject.animation.Play("Daying_on_back", PlayMode.StopAll);
				audio.PlayOneShot(playerhitenemy);
				Destroy(rifleenemies3[i1].gameObject,1.1f);
				
				
			}
			
			i1++;	
			
		}
		
		
		
		//enemy gun 3
		
		
		i1 = 0;
		// Every caught member plays MG_Die_on_back on layer 19, with no name check, and is removed
		// after 1.0 second.
		while (i1 < gunenemies3.Length)
		{
			dist = Vector3.Distance(explosioneffect.transform.position, gunenemies3[i1].transform.position);
			if (!(dist >= mindist))
			{
				countArray1.Add(gunenemies3[i1]);
				gunenemies3[i1].gameObject.animation["MG_Die_on_back"].layer = 19;
				gunenemies3[i1].gameObject.animation.Play("MG_Die_on_back", PlayMode.StopAll);
				audio.PlayOneShot(playerhitenemy);
				Destroy(gunenemies3[i1].gameObject, 1.0f);
				
				
				
			}
			
			i1++;	
			
		}
		
		
		//rifleenemy 4
		i1 = 0;
		// This group and gunenemies4 have the shortest delays, 0.5 and 0.53 seconds, so their
		// death clips may be cut off by removal.
		while (i1 < rifleenemies4.Length)
		{
			dist = Vector3.Distance(explosioneffect.transform.position, rifleenemies4[i1].transform.position);
			if (!(dist >= mindist))
			{
				countArray1.Add(rifleenemies4[i1]);
				
				rifleenemies4[i1].gameObject.animation["Daying_lying"].layer = 17;
				rifleenemies4[i1].gameObject.animation.Play("Daying_lying", PlayMode.StopAll);
				audio.PlayOneShot(playerhitenemy);
				Destroy(rifleenemies4[i1].gameObject,0.5f);
				
				
			}
			
			i1++;	
			
		}
		
		
		
		//enemy gun 4
		i1 = 0;
		while (i1 < gunenemies4.Length)
		{
			dist = Vector3.Distance(explosioneffect.transform.position, gunenemies4[i1].transform.position);
			if (!(dist >= mindist))
			{
				countArray1.Add(gunenemies4[i1]);
				gunenemies4[i1].gameObject.animation["MG_Die_belly"].layer = 20;
				gunenemies4[i1].gameObject.animation.Play("MG_Die_belly", PlayMode.StopAll);
				audio.PlayOneShot(playerhitenemy);
				Destroy(gunenemies4[i1].gameObject,0.53f);
				
			}
			
			i1++;	
			
		}
		
		
		
		i1 = 0;
		// The three hill groups reuse the Enemy1a/Enemy1b branches, layers and delays of the first
		// rifle group.
		while (i1 < Hillrifleenemy1.Length)
		{
			dist = Vector3.Distance(explosioneffect.transform.position, Hillrifleenemy1[i1].transform.position);
			
			
			
			if (!(dist >= mindist))
			{
				countArray1.Add(Hillrifleenemy1[i1]);
				if (Hillrifleenemy1[i1].gameObject.name== "Enemy1a")
				{
					Hillrifleenemy1[i1].animation["Daying_on_belt"].layer = 14;
					Hillrifleenemy1[i1].gameObject.animation.Play("Daying_on_belt", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					Destroy(Hillrifleenemy1[i1],2.7f);
				}
				
				else if (Hillrifleenemy1[i1].gameObject.name == "Enemy1b")
				{
						Hillrifleenemy1[i1].animation["Daying_on_back"].layer = 15;
					Hillrifleenemy1[i1].animation.Play("Daying_on_back", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					Destroy(Hillrifleenemy1[i1],1.1f);
					
					
					
				}
				
			}
			
			i1++;	
			
		}
		
		i1 = 0;
		while (i1 < Hillrifleenemy2.Length)
		{
			dist = Vector3.Distance(explosioneffect.transform.position, Hillrifleenemy2[i1].transform.position);
			
			
			
			if (!(dist >= mindist))
			{
				countArray1.Add(Hillrifleenemy2[i1]);
				if (Hillrifleenemy2[i1].gameObject.name== "Enemy1a")
				{
					Hillrifleenemy2[i1].animation["Daying_on_belt"].layer = 14;
					Hillrifleenemy2[i1].gameObject.animation.Play("Daying_on_belt", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					Destroy(Hillrifleenemy2[i1],2.7f);
				}
				
				else if (Hillrifleenemy2[i1].gameObject.name == "Enemy1b")
				{
						
					
					Hillrifleenemy2[i1].animation["Daying_on_back"].layer = 15;
					Hillrifleenemy2[i1].animation.Play("Daying_on_back", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					Destroy(Hillrifleenemy2[i1],1.1f);
					
					
					
				}
				
			}
			
			i1++;	
			
		}
		i1 = 0;
		while (i1 < Hillrifleenemy3.Length)
		{
			dist = Vector3.Distance(explosioneffect.transform.position, Hillrifleenemy3[i1].transform.position);
			
			
			
			if (!(dist >= mindist))
			{
				countArray1.Add(Hillrifleenemy3[i1]);
				if (Hillrifleenemy3[i1].gameObject.name== "Enemy1a")
				{
					Hillrifleenemy3[i1].animation["Daying_on_belt"].layer = 14;
					Hillrifleenemy3[i1].gameObject.animation.Play("Daying_on_belt", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					Destroy(Hillrifleenemy3[i1], 2.7f);
				}
				
				else if (Hillrifleenemy3[i1].gameObject.name== "Enemy1b")
				{
					Hillrifleenemy3[i1].animation["Daying_on_back"].layer = 15;
					Hillrifleenemy3[i1].animation.Play("Daying_on_back", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					Destroy(Hillrifleenemy3[i1], 1.1f);
					
					
					
				}
				
			}
			
			i1++;	
			
		}
		
		
		//soldier 1
		i1 = 0;
		// Both soldier groups play Die on layer 60, the highest layer used here, and are removed
		// after 2 seconds whatever their names.
		while (i1 < soldierenemies.Length)
		{
			dist = Vector3.Distance(explosioneffect.transform.position, soldierenemies[i1].transform.position);
			if (!(dist >= mindist))
			{
				
					countArray1.Add(soldierenemies[i1]);
				
					soldierenemies[i1].animation["Die"].layer = 60;
			
					soldierenemies[i1].gameObject.animation.Play("Die", PlayMode.StopAll);
					audio.PlayOneShot(playerhitenemy);
					Destroy(soldierenemies[i1], 2.0f);
					
			
				}
			
			i1++;	
	
		}
		
		
		//SOLDIER2
		i1 = 0;
		while (i1 < soldierenemies2.Length)
		{
			
			dist = Vector3.Distance(explosioneffect.transform.position, soldierenemies2[i1].transform.position);
			if (!(dist >= mindist))
			{
				countArray1.Add(soldierenemies2[i1]);
				soldierenemies2[i1].animation["Die"].layer = 60;
		
				soldierenemies2[i1].gameObject.animation.Play("Die", PlayMode.StopAll);
				audio.PlayOneShot(playerhitenemy);
				Destroy(soldierenemies2[i1], 2.0f);
				
			}
			
			i1++;	
			
		}
		
		
		
		
		
		
	}
	
	/// <summary>
	/// CancelInvoke with a string stops pending Invoke or InvokeRepeating calls on this behaviour
	/// that were scheduled under that method name.
	/// </summary>
	public virtual void  enemyCounter()
	{
		CancelInvoke("enemycounter");
	}



}
