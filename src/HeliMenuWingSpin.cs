/*
 * Spins the tail fan about its local X and the top fan about its local Z at wingsSpeed degrees per
 * second.
 */
using UnityEngine;

[System.Serializable]
public class HeliMenuWingSpin : MonoBehaviour {

	public GameObject backFan;
	public GameObject topfan;
	public float wingsSpeed;

	/// <summary>
	/// 1000 is only the default; a serialized Inspector value replaces it.
	/// </summary>
	public HeliMenuWingSpin(){
		wingsSpeed = 1000;
	}

	// Update is called once per frame
	void Update () {
		backFan.transform.Rotate (wingsSpeed * Time.deltaTime, 0, 0);
		topfan.transform.Rotate (0, 0, wingsSpeed * Time.deltaTime);
	}
}
