    /*
     * Clips the camera view against a plane through plane's position whose normal points
     * world-down: OnPreCull expresses that plane in camera space as (normal, -dot(normal, point)),
     * and CalculateObliqueMatrix rewrites the projection so its near plane is that plane.
     */
    using UnityEngine;

[System.Serializable]
public class ObliqueNear : MonoBehaviour
{
	
	public Transform plane;
	
	
	
	
	public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
	{
		Vector4 clipCorner = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1, 1);
		Vector4 scaledPlane = clipPlane * (2f / Vector4.Dot(clipPlane, clipCorner));
		// Indices 2, 6, 10 and 14 form the third row; subtracting the fourth row makes the near
		// plane equal the scaled clip plane.
		projection[2] = scaledPlane.x - projection[3];
		projection[6] = scaledPlane.y - projection[7];
		projection[10] = scaledPlane.z - projection[11];
		projection[14] = scaledPlane.w - projection[15];
		return projection;
	}
	
	
	
	public virtual void  OnPreCull (){
		    Matrix4x4 projection = camera.projectionMatrix;
        Matrix4x4 worldToCamera = camera.worldToCameraMatrix;
        Vector3 planePosition = worldToCamera.MultiplyPoint(plane.position);
        Vector3 planeNormal = worldToCamera.MultiplyVector(-Vector3.up);
        planeNormal.Normalize();
        Vector4 clipPlane = planeNormal;
        clipPlane.w = -Vector3.Dot(planeNormal, planePosition);
       camera.projectionMatrix = CalculateObliqueMatrix(projection, clipPlane);
		
	}
}
