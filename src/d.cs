/*
 * Each frame this spins two fans at wingsSpeed degrees per second. The Fire coroutine shows a
 * bullet object, turns it partly toward targetPoint and pushes it along this object's forward. Two
 * seconds later it hides the bullet and parks it 5 units above the muzzle flash. isFire is cleared
 * when Fire starts.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class d : MonoBehaviour {

	public GameObject backFan;
	public GameObject topfan;
	public float wingsSpeed;
	public GameObject heliMuzzelFlash;
	public GameObject prefebgunBullet;
	public GameObject gunBullet;
	[NonSerialized]
	public static bool isWait;
	public int waitTime;
	[NonSerialized]
	public static bool isFire=true;
	public GameObject targetPoint;
	public d(){
		
		wingsSpeed = 1000;
	}

	// Update is called once per frame
	void Update () {
		backFan.transform.Rotate (wingsSpeed * Time.deltaTime, 0, 0);
		topfan.transform.Rotate (0, 0, wingsSpeed * Time.deltaTime);
	}
	IEnumerator Fire()
	{
		isFire=false;
		prefebgunBullet.SetActive(true);
		Quaternion targetRotation = Quaternion.LookRotation(targetPoint.transform.position - prefebgunBullet.gameObject.transform.position, Vector3.up);
		// Slerp with t = 2 × deltaTime turns only part of the way. At deltaTime 0.02 that is 4%.
		prefebgunBullet.transform.rotation = Quaternion.Slerp(prefebgunBullet.transform.rotation, targetRotation, Time.deltaTime * 2);
		// The force follows this object's forward, not the bullet's new rotation.
		prefebgunBullet.gameObject.GetComponent<Rigidbody>().AddForce(transform.TransformDirection(Vector3.forward*50000));
		yield return new WaitForSeconds(2);
		prefebgunBullet.SetActive(false);
		prefebgunBullet.transform.position=heliMuzzelFlash.transform.position+new Vector3(0,5,0);
	
	}
}
