// Stand-in for the engine's mobile touch joystick (outside code that no registry serves), written
// from what rotateplayernew calls: a screen area whose position is the touch's offset from the
// area's centre, scaled to -1..1 on each axis, and zero with no touch in it.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    /// <summary>The joystick's area on the screen (origin bottom left, as touches are).</summary>
    public Rect area = new Rect(0, 0, 200, 200);
    public Vector2 position;

    void Update()
    {
        position = Vector2.zero;
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Ended || !area.Contains(touch.position)) continue;
            Vector2 offset = touch.position - area.center;
            position = new Vector2(Mathf.Clamp(offset.x / (area.width / 2), -1, 1), Mathf.Clamp(offset.y / (area.height / 2), -1, 1));
        }
    }
}
