/*
 * Handles landing: each contact with a collider tagged Terrain sets the static entered flag.
 * Unless Daying_on_belt or Daying_on_back is playing, it also plays Reload_standing, freezes the
 * model's Rigidbody and calls throwParachute 1 s later. throwParachute gives the parachute a
 * Rigidbody and, for the two Hillrifleenemy tags, detaches it, enables its collider and destroys
 * it after 0.69 s.
 */
using UnityEngine;

[System.Serializable]
public class distance : MonoBehaviour
{
	public GameObject p;
	public GameObject parachute;

	GameObject[] parachuteEnemies;
	public Transform model;
	public static bool entered;

	public virtual void Start()
	{
		entered = false;
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision collider)
	{
		if (collider.gameObject.tag == "Terrain")
		{
			entered = true;

			model.animation["Reload_standing"].layer = 30;
			if (!model.animation.IsPlaying("Daying_on_belt") && !model.animation.IsPlaying("Daying_on_back"))
			{					
				model.animation.Play("Reload_standing");
				model.transform.rigidbody.constraints = RigidbodyConstraints.FreezeAll;

				Invoke("throwParachute",1);
			}
		}
	}

	public virtual void throwParachute()
	{
		if (parachute.GetComponent(typeof(Rigidbody)) == null)
			parachute.AddComponent(typeof(Rigidbody));
		if (this.model.gameObject.tag == "Hillrifleenemy" || this.model.gameObject.tag == "Hillrifleenemy2")
			Invoke("AddBoxCollider", 0);



	}

	public virtual void AddBoxCollider()
	{
		if (this.model.gameObject.activeInHierarchy)
		{
			parachute.transform.parent = null;
			parachute.collider.enabled = true;
			Physics.IgnoreCollision(parachute.collider, collider);
			Destroy(parachute, .69f);

		}
	}
}
