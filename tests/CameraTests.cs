/*
 * Exercises the camera, look, follow and effect scripts on scene4 by building objects in code,
 * driving frames, touches, mouse buttons and axes through Host, and then checking transforms,
 * projection matrices, drawn labels and destroyed objects. Each test runs on a fresh instance, so
 * the constructor clears the shared static pause flag that several tests set. Walls are plain box
 * colliders with no body, which the physics raycasts still hit. Faded gives a renderer whose
 * material alpha the popup test reads back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CameraTests : World
{
    public CameraTests() : base("scene4") => GameController.gamepaused = false;

    static GameObject Wall(Vector3 at, Vector3 size)
    {
        var wall = new GameObject("wall");
        wall.transform.position = at;
        wall.AddComponent<BoxCollider>().size = size;
        return wall;
    }

    [Fact]
    public void The_camera_probe_pulls_in_near_obstacles_and_backs_out_8_seconds_after_the_last_with_one_side_open()
    {
        var rig = new GameObject("rig");
        var cam = new GameObject("cam");
        cam.transform.SetParent(rig.transform, false);
        cam.transform.localPosition = new Vector3(0, 0, -2.6f);
        cam.AddComponent<CameraPosition>();
        var back = Wall(new Vector3(0, 0, -8), new Vector3(100, 10, 0.2f));
        Wall(new Vector3(5, 0, 0), new Vector3(0.2f, 10, 100));
        Host.Run(1);
        Assert.Equal(-2.6f, cam.transform.localPosition.z);

        back.transform.position = new Vector3(0, 0, -4.6f);
        Host.Run(1);
        float pulled = cam.transform.localPosition.z;
        Assert.InRange(pulled, -2.2f, -1.9f);

        // Once the wall is gone, z has not started back out after 7.9 s, since it is still above
        // the pulled value, and it only drops during the next second.
        back.transform.position = new Vector3(0, 0, -7);
        Host.Run(7.9f);
        Assert.True(cam.transform.localPosition.z > pulled);
        float before = cam.transform.localPosition.z;
        Host.Run(1);
        Assert.True(cam.transform.localPosition.z < before);

        // A new obstacle pulls the camera in by more than 0.2 within a second.
        back.transform.position = new Vector3(0, 0, -4.6f);
        before = cam.transform.localPosition.z;
        Host.Run(1);
        Assert.True(cam.transform.localPosition.z > before + 0.2f);
    }

    [Fact]
    public void Smooth_follow_keeps_behind_the_target_on_a_damped_heading_and_height()
    {
        var target = new GameObject("target").transform;
        target.eulerAngles = new Vector3(0, 90, 0);
        var follow = new GameObject("cam").AddComponent<SmoothFollow>();
        follow.target = target;
        // The target faces along +x, a 90 degree heading, and one frame is expected to turn the
        // camera 5.4 degrees, that is 6 percent of that heading.
        Host.Step();
        Assert.Equal(5.4f, follow.transform.eulerAngles.y, 1);
        // After 5 s the camera should be within 0.05 of (-5, -2, 0), five units back along the
        // target's facing, and aimed at it within half a degree.
        Host.Run(5);
        Assert.True(Vector3.Distance(new Vector3(-5, -2, 0), follow.transform.position) < 0.05f);
        Assert.True(Vector3.Angle(follow.transform.forward, target.position - follow.transform.position) < 0.5f);
    }

    [Fact]
    public void Smooth_look_at_turns_damped_or_at_once_and_freezes_its_body()
    {
        var target = new GameObject("target").transform;
        target.position = new Vector3(10, 0, 0);
        var look = new GameObject("cam").AddComponent<SmoothLookAt>();
        var body = look.gameObject.AddComponent<Rigidbody>();
        look.target = target;
        // The first frame must set freezeRotation on the body and turn the view 10.8 degrees, 12
        // percent of the 90 degrees between forward and the target at +x.
        Host.Step();
        Assert.True(body.freezeRotation);
        Assert.Equal(90 * 0.12f, Vector3.Angle(Vector3.forward, look.transform.forward), 0);
        // With smoothing off, a single frame must face the target fully.
        look.smooth = false;
        Host.Step();
        Assert.True(Vector3.Angle(Vector3.right, look.transform.forward) < 0.1f);
    }

    [Fact]
    public void Follow_2D_eases_x_and_y_and_follow_transform_copies_position_and_facing()
    {
        var target = new GameObject("target").transform;
        target.position = new Vector3(4, 2, 9);
        target.eulerAngles = new Vector3(0, 30, 0);
        var ease = new GameObject("ease").AddComponent<SmoothFollow2D>();
        ease.target = target;
        var copy = new GameObject("copy").AddComponent<FollowTransform>();
        copy.targetTransform = target;
        // After one frame x has moved only part of the way toward 4, and z stays 0 because only x
        // and y follow. The copy takes the position but keeps an identity rotation until
        // faceForward is set.
        Host.Step();
        Assert.InRange(ease.transform.position.x, 0.01f, 1);
        Assert.Equal(0, ease.transform.position.z);
        Host.Run(3);
        Assert.Equal(new Vector3(4, 2, 0), ease.transform.position);
        Assert.Equal(target.position, copy.transform.position);
        Assert.Equal(Quaternion.identity, copy.transform.rotation);
        copy.faceForward = true;
        Host.Step();
        Assert.True(Vector3.Angle(target.forward, copy.transform.forward) < 0.1f);
    }

    [Fact]
    public void The_oblique_near_plane_runs_through_the_plane_transform()
    {
        var cam = new GameObject("cam").AddComponent<Camera>();
        var oblique = cam.gameObject.AddComponent<ObliqueNear>();
        oblique.plane = new GameObject("water").transform;
        oblique.plane.position = new Vector3(0, -1, 0);
        Matrix4x4 plain = cam.projectionMatrix;
        Host.Step();
        Matrix4x4 m = cam.projectionMatrix;
        // Index 10 is the depth row's z term, which must change, while index 0, the horizontal
        // scale, must stay as it was.
        Assert.NotEqual(plain[10], m[10]);
        Assert.Equal(plain[0], m[0]);
        // (3, -1, -5) lies on the plane and must land at the near depth -1. A point above the
        // plane lies in front of the new near plane and gives less than -1, while a point below
        // gives more.
        Vector4 onPlane = m * new Vector4(3, -1, -5, 1), above = m * new Vector4(0, 0, -5, 1), below = m * new Vector4(0, -2, -5, 1);
        Assert.Equal(-1, onPlane.z / onPlane.w, 3);
        Assert.True(above.z / above.w < -1);
        Assert.True(below.z / below.w > -1);
    }

    [Theory]
    [InlineData(rotationlimit.RotationAxes.MouseXAndY, 15, -20)]
    [InlineData(rotationlimit.RotationAxes.MouseX, 15, 0)]
    [InlineData(rotationlimit.RotationAxes.MouseY, 0, -20)]
    public void Touch_drags_on_the_left_turn_the_view_with_pitch_clamped(rotationlimit.RotationAxes axes, float yaw, float pitch)
    {
        var look = new GameObject("player").AddComponent<rotationlimit>();
        look.axes = axes;
        for (int i = 0; i < 3; i++)
        {
            Host.Touch(0, TouchPhase.Moved, 300, 300, 10, 20);
            Host.Step();
        }
        Assert.Equal(yaw, Mathf.DeltaAngle(0, look.transform.localEulerAngles.y), 2);
        Assert.Equal(pitch, Mathf.DeltaAngle(0, look.transform.localEulerAngles.x), 2);
    }

    [Fact]
    public void Touch_look_ignores_the_right_strip_and_a_paused_game()
    {
        var look = new GameObject("player").AddComponent<rotationlimit>();
        Host.Touch(0, TouchPhase.Moved, 1200, 300, 10, 20);
        Host.Step();
        GameController.gamepaused = true;
        Host.Touch(0, TouchPhase.Moved, 300, 300, 10, 20);
        Host.Step();
        Assert.Equal(Quaternion.identity, look.transform.rotation);
    }

    [Fact]
    public void Mouse_look_freezes_the_body_and_turns_from_the_start_rotation_only_for_the_editor_host()
    {
        var look = new GameObject("player").AddComponent<MouseLock>();
        look.transform.eulerAngles = new Vector3(0, 40, 0);
        look.gameObject.AddComponent<Rigidbody>().angularVelocity = new Vector3(0, 1, 0);
        Host.MoveMouse(300, 300);
        Host.MouseButton(0, true);
        Host.Axis("Mouse X", 10);
        Host.Axis("Mouse Y", 100);
        Host.Step();
        Assert.Equal(40, look.transform.eulerAngles.y, 2);

        // In the editor a pause still blocks turning. Once unpaused, Mouse X 10 turns yaw from 40
        // to 45, and Mouse Y 100 leaves the pitch at -20. Releasing the button stops the turning.
        Host.platform = RuntimePlatform.WindowsEditor;
        GameController.gamepaused = true;
        Host.Step();
        Assert.Equal(40, look.transform.eulerAngles.y, 2);
        GameController.gamepaused = false;
        Host.Step();
        Assert.Equal(45, look.transform.eulerAngles.y, 2);
        Assert.Equal(-20, Mathf.DeltaAngle(0, look.transform.eulerAngles.x), 2);
        Host.MouseButton(0, false);
        Host.Step();
        Assert.Equal(45, look.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void The_joystick_turns_yaw_in_world_space_and_pitch_locally()
    {
        var player = new GameObject("player");
        var stick = player.AddComponent<Joystick>();
        player.AddComponent<rotateplayernew>().rotateJoystick = stick;
        // A touch held at (150, 100) reads as stick position (0.5, 0), and one second of it turns
        // yaw to 25 degrees.
        Host.Touch(0, TouchPhase.Stationary, 150, 100);
        Host.Run(1);
        Assert.Equal(new Vector2(0.5f, 0), stick.position);
        Assert.Equal(25, player.transform.eulerAngles.y, 2);
        // A touch at (100, 150) pitches the view to -5 within 0.4 s and leaves yaw at 25, as yaw
        // turns in world space. Two frames after the touch ends, the stick reads zero.
        Host.Touch(0, TouchPhase.Stationary, 100, 150);
        Host.Run(0.4f);
        Assert.Equal(-5, Mathf.DeltaAngle(0, player.transform.eulerAngles.x), 2);
        Assert.Equal(25, player.transform.eulerAngles.y, 2);
        Host.Touch(0, TouchPhase.Ended, 100, 150);
        Host.Step();
        Host.Step();
        Assert.Equal(Vector2.zero, stick.position);
    }

    static Renderer Faded(string name, float alpha)
    {
        var go = new GameObject(name);
        var r = go.AddComponent<SkinnedMeshRenderer>();
        r.material.color = new Color(1, 1, 1, alpha);
        return r;
    }

    [Fact]
    public void Popups_rise_and_fade_while_time_up_signs_slide_and_appear_and_both_go_after_2_seconds()
    {
        var popup = Faded("popup", 1);
        popup.gameObject.AddComponent<Popup>();
        var sign = Faded("sign", 1);
        sign.gameObject.AddComponent<TimeUP>();
        Host.Step();
        Assert.Equal(0.02f, popup.transform.position.y, 4);
        Assert.Equal(0.98f, popup.material.color.a, 4);
        Assert.Equal(-0.05f, sign.transform.position.z, 4);
        Assert.Equal(0.05f, sign.material.color.a, 4);
        Host.Run(1.98f);
        Assert.True(popup && sign);
        Host.Run(0.06f);
        Assert.False(popup || sign);
    }

    [Fact]
    public void Timed_destructor_removes_a_clone_after_its_timeout_detaching_children_when_asked()
    {
        var prefab = Host.Prefab("blast");
        var timer = prefab.AddComponent<TimedObjectDestructor>();
        timer.timeOut = 2;
        timer.detachChildren = true;
        new GameObject("smoke").transform.SetParent(prefab.transform);
        var blast = (GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        Host.Run(1.9f);
        Assert.True(blast);
        Host.Run(0.2f);
        Assert.False(blast);
        Assert.NotNull(GameObject.Find("smoke"));
    }

    [Theory]
    [InlineData(0.02f, "50.0 FPS", 0, 1)]
    [InlineData(0.05f, "20.0 FPS", 1, 0)]
    [InlineData(0.2f, "5.0 FPS", 1, 0.92f)]
    public void The_fps_window_shows_the_average_rate_in_its_colour(float frame, string text, float red, float green)
    {
        new GameObject("fps").AddComponent<FPS>();
        Host.Run(1.2f, frame);
        Assert.NotNull(Drawn("Label", text));
        Assert.Equal(new Color(red, green, red == 1 && green > 0 ? 0.016f : 0), GUI.color);
    }

    [Fact]
    public void A_paused_stretch_adds_nothing_and_the_fps_window_keeps_showing_a_number()
    {
        new GameObject("fps").AddComponent<FPS>();
        Host.Run(0.3f);
        Time.timeScale = 0;
        Host.Run(0.5f);
        Time.timeScale = 1;
        for (int frame = 0; frame < 50; frame++)
        {
            Host.Step();
            Assert.Matches(@"^\d+\.\d FPS$", Host.drawn.Single(r => r.kind == "Label").text);
        }
    }
}
