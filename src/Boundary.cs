    /*
     * Serializable pair of 2D corner points, both starting at origin.
     */
    using UnityEngine;

[System.Serializable]
public class Boundary
{
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}
