    using UnityEngine;

/// <summary>
/// Eases this object toward target on x and y separately; z never changes.
/// </summary>
[System.Serializable]
public class SmoothFollow2D : MonoBehaviour
{
	
	public Transform target;
	
	
	Transform thisTransform;
	Vector2 velocity;
	
	/// <summary>
	/// Roughly the time in seconds to catch up; a smaller value follows more tightly.
	/// </summary>
	public float smoothTime = 0.3f;
	
	
	public virtual void  Start (){
		thisTransform = transform;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
		//	make smooth of horizontal movement
			float tempX = Mathf.SmoothDamp(thisTransform.position.x,target.position.x,ref velocity.x,smoothTime);
		
			thisTransform.position = new Vector3(tempX,thisTransform.position.y,thisTransform.position.z);
		
		
	
			//	make smooth of vertical movement
			float tempY = Mathf.SmoothDamp(thisTransform.position.y,target.position.y,ref velocity.y,smoothTime);
		
			thisTransform.position = new Vector3(thisTransform.position.x,tempY,thisTransform.position.z);
			
	}
}
