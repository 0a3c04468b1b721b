using UnityEngine;

public class Popup : MonoBehaviour {
	
	private float life = 2;	
	private float BirthTime;
	// Use this for initialization
	public void Start () {
		BirthTime = Time.time;
	}
	
	// Update is called once per frame
	public void Update () {
		if (Time.time - BirthTime > life)
			Destroy(gameObject);
		
		Vector3 position = transform.position;
		position.y = position.y + 0.02f;
		transform.position = position;

		Color color = renderer.material.color;
		// Fades by 0.02 per frame, not per second, so from alpha 1 it is clear after 50 frames.
		color.a = color.a - 0.02f;
		renderer.material.color = color;
	}
}
