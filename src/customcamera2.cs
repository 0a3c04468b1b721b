using UnityEngine;

/// <summary>
/// The second camera's switch. move_jeep raises SecondaryView when the jeep stops at pt1 and
/// clears it 2 s later, when the player appears.
/// </summary>
[System.Serializable]
public class customcamera2 : MonoBehaviour
{
	public static bool SecondaryView;
}
