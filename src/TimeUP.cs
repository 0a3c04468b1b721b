/*
 * Fades the object in while drifting it along negative z and destroys it after 2 seconds.
 */
using UnityEngine;

public class TimeUP : MonoBehaviour {
	private float life = 2;	
	private float BirthTime;
	// Use this for initialization
	
	public void Start () {
		BirthTime = Time.time;
		var tempColor = renderer.material.color;
		tempColor.a = 0;
		renderer.material.color = tempColor;
	}
	
	// Update is called once per frame
	public void Update () {
		if (Time.time - BirthTime > life)
			Destroy(gameObject);
		Vector3 position = transform.position;
		position.z = position.z - 0.05f;
		transform.position = position;
		
		Color color = renderer.material.color;
		// Alpha, zeroed in Start, grows 0.05 per frame and reaches 1 after 20 frames.
		color.a = color.a + 0.05f;
		renderer.material.color = color;
	}
}
