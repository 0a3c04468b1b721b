/*
 * Each frame this casts five rays from 0.3 units above the object: back, right, left and two fixed
 * diagonals. It then slides the object's local z between -1.74 and -2.780322 according to how near
 * the closest hit is. A hit under 2.5 units sets movefwd and arms an 8-second timer. Only after
 * that timer has fired, and while every ray reads over 3.5 units, does movebwd get set. Between
 * 2.5 and 3.5 neither flag changes, so the object holds its current direction.
 */
using UnityEngine;

[System.Serializable]
public class CameraPosition : MonoBehaviour {

	
	/// <summary>
	/// Reassigned to -transform.forward every frame, so any serialized value is overwritten.
	/// </summary>
	public Vector3 targetDir = Vector3.zero;
	/// <summary>
	/// Each of these five distances is reset to infinity at the start of every Update, so they only
	/// ever reflect the current frame's rays.
	/// </summary>
	public float hitDistBack = 0.0f;
	public float hitDistRight;
	public float hitDistLeft;
	public float hitDistRightBack;
	public float hitDistLeftBack;
	
	public Vector3 cameraTempPos;
	public GameObject showSoldier;

	
	public bool moveMeForward;
	/// <summary>
	/// Gates backing out. It is set true only by allowToCheckBackingTrue, which runs through
	/// Invoke, and it is set false whenever any ray is under 2.5 units.
	/// </summary>
	public bool allowToCheckBacking;

	/// <summary>
	/// These two flags persist across frames. Once set, the matching lerp keeps running until the
	/// opposite branch flips them.
	/// </summary>
	public bool movefwd=false; 
	public bool movebwd=false; 

	void Start () 
	{
		
		// Clears any serialized flag values so no lerp runs before the first ray check.
		movefwd=false;
		movebwd=false;
	}
	void Update () 
	{
		
		
		targetDir = -transform.forward;
		//rayback cast
		RaycastHit hit;
		// Rays start 0.3 units above the pivot. A ray that hits nothing leaves its distance at
		// infinity, as nothing is close on that side.
		hitDistBack = hitDistRight = hitDistLeft = hitDistRightBack = hitDistLeftBack = Mathf.Infinity;
		// incomingVec and reflectVec feed only the debug drawing. The drawn line starts at the
		// pivot, not at the raised ray origin.
		if(Physics.Raycast(transform.position + new Vector3(0,0.3f,0), targetDir, out hit)) 
		{
			var incomingVec = (hit.point - transform.position);
			var reflectVec = Vector3.Reflect(incomingVec, hit.normal);
			Debug.DrawLine(transform.position, hit.point, Color.red);
			Debug.DrawRay(hit.point, reflectVec, Color.green);
			hitDistBack = hit.distance;		
		}
		
		//right cast
		RaycastHit hitRight;
		if(Physics.Raycast(transform.position +new Vector3(0,0.3f,0), transform.right, out hitRight))
		{
			var incomingVec = (hitRight.point - transform.position);
			var reflectVec = Vector3.Reflect(incomingVec, hitRight.normal);
			Debug.DrawLine(transform.position, hitRight.point, Color.red);
			Debug.DrawRay(hitRight.point, reflectVec, Color.green);
			hitDistRight = hitRight.distance;		
		}
		
		//left cast
		RaycastHit hitLeft;
		if(Physics.Raycast(transform.position + new Vector3(0,0.3f,0), -transform.right, out hitLeft))
		{

			var incomingVec = (hitLeft.point - transform.position);
			var reflectVec = Vector3.Reflect(incomingVec, hitLeft.normal);

			Debug.DrawLine(transform.position, hitLeft.point, Color.red);
			Debug.DrawRay(hitLeft.point, reflectVec, Color.green);
			hitDistLeft = hitLeft.distance;		
		}
		
		//right back cast
		RaycastHit hitRightBack;
		// The added (50,0,50) is in world space and far outweighs the unit right vector, so this
		// ray points roughly along world +X+Z whatever way the object faces.
		if(Physics.Raycast(transform.position + new Vector3(0,0.3f,0), -transform.right+new Vector3(50,0,50), out hitRightBack))
		{
			
			var incomingVec = (hitRightBack.point - transform.position);
			var reflectVec = Vector3.Reflect(incomingVec, hitRightBack.normal);
		
			
			Debug.DrawLine(transform.position, hitRightBack.point, Color.red);
			Debug.DrawRay(hitRightBack.point, reflectVec, Color.green);
			hitDistRightBack = hitRightBack.distance;		
		}
		
		//left back cast
		RaycastHit hitLeftBack;
		// This expands to -forward + (50,0,-50), so the ray points roughly along world +X-Z, again
		// nearly independent of the object's facing.
		if(Physics.Raycast(transform.position + new Vector3(0,0.3f,0), -transform.forward-new Vector3(-50,0,50), out hitLeftBack))
		{
			var incomingVec = (hitLeftBack.point - transform.position);
			var reflectVec = Vector3.Reflect(incomingVec, hitLeftBack.normal);
			Debug.DrawLine(transform.position, hitLeftBack.point, Color.red);
			Debug.DrawRay(hitLeftBack.point, reflectVec, Color.green);
			hitDistLeftBack = hitLeftBack.distance;		
		}

		if(hitDistBack<2.5f || hitDistRight<2.5f || hitDistLeft<2.5f || hitDistRightBack<2.5f || hitDistLeftBack<2.5f)
		{
			
			allowToCheckBacking = false;
			
			// The pending call is restarted on every frame the camera stays close, so backing out
			// waits until 8 seconds after the last close frame.
			CancelInvoke("allowToCheckBackingTrue");
			Invoke("allowToCheckBackingTrue",8.0f);
			
			// Forward motion starts only when the object sits behind -1.74, the near limit.
			if(!(gameObject.transform.localPosition.z>= -1.74f))
			{
				movefwd=true;
				movebwd=false;
			}
				
		}
		else if((hitDistBack>3.5f && hitDistRight>3.5f && hitDistLeft>3.5f && hitDistRightBack>3.5f && hitDistLeftBack>3.5f) && allowToCheckBacking)
		{
				// Backing starts only while z is still in front of -2.780322, the far limit.
				if(!(gameObject.transform.localPosition.z<= -2.780322f))
				{
				 movebwd=true;
				 movefwd=false;
				}
			}
		// Setting one movement flag clears the other, so only one lerp runs at a time.
		if(movefwd)
		{
			// Lerp with t = deltaTime closes a fixed fraction of the gap each frame. For example,
			// at z -2.78 with deltaTime 0.02 the new z is -2.78 + 1.04 × 0.02 = -2.7592. The
			// approach is exponential and only nears -1.74.
			var tempz= Mathf.Lerp(gameObject.transform.localPosition.z,-1.74f,Time.deltaTime*1);
			var templocalpos=gameObject.transform.localPosition;
			templocalpos.z=tempz;
			gameObject.transform.localPosition=templocalpos;
		}
		if(movebwd)
		{
			var tempz= Mathf.Lerp(gameObject.transform.localPosition.z,-2.780322f,Time.deltaTime*1);
			var templocalpos=gameObject.transform.localPosition;
			templocalpos.z=tempz;
			gameObject.transform.localPosition=templocalpos;
		}

	}
	/// <summary>
	/// Invoked by name through the string in Update, so renaming this method breaks the timer
	/// silently.
	/// </summary>
	void allowToCheckBackingTrue()
	{
		
		allowToCheckBacking=true;
	}
	
}
