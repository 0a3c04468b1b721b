using UnityEngine;

[System.Serializable]
public class HeliBackWingSpin : MonoBehaviour {

	public GameObject backFan;
	public float wingsSpeed;

	public HeliBackWingSpin(){
		wingsSpeed = 1000;
	}

	// Update is called once per frame
	void Update () {
		// The spin amount is per second, while the 180-degree Y and Z turns are applied again
		// every frame, not scaled by time.
		backFan.transform.Rotate(wingsSpeed*Time.deltaTime,180,180);
	}
}
