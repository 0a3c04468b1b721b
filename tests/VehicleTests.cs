/*
 * Tests the scripted vehicles and helicopters. Each test builds bare GameObjects with only the
 * components and links its script needs. It steps frames and checks positions, rotations, active
 * flags, Host's recorded sounds and GameController.MAX_HEALTH. Until returns elapsed seconds, and
 * Assert.Equal with a precision rounds to that many decimals, so 2 with precision 1 accepts about
 * 1.95 to 2.05. MAX_HEALTH and move_jeep.wheelsStopped are static, so they are set in the
 * constructor or at the start of the test that reads them.
 */
using UnityEngine;
using Xunit;

public class VehicleTests : World
{
    public VehicleTests() : base("scene2")
    {
        // Every health check below counts down from this 1000 (995, 990, 999.95).
        GameController.MAX_HEALTH = 1000;
        // Cleared so the jeep test can see the jeep switch it on and back off.
        customcamera2.SecondaryView = false;
    }

    /// <summary>
    /// Builds a physical body; the AudioSource backs the .audio lookups such as car.audio.volume.
    /// </summary>
    static GameObject Body(string name, Vector3 at, bool trigger = false)
    {
        var body = new GameObject(name);
        body.transform.position = at;
        body.AddComponent<Rigidbody>();
        body.AddComponent<BoxCollider>().isTrigger = trigger;
        body.AddComponent<AudioSource>();
        return body;
    }

    /// <summary>
    /// Tagged trigger boxes stand for the points and waypoints the scripts react to; pass false for
    /// a solid collider, as for the player and spine.
    /// </summary>
    static GameObject Marker(string name, string tag, Vector3 at, bool trigger = true)
    {
        var marker = new GameObject(name) { tag = tag };
        marker.transform.position = at;
        marker.AddComponent<BoxCollider>().isTrigger = trigger;
        return marker;
    }

    static GameObject Camera2()
    {
        var cam = new GameObject("cam2");
        cam.AddComponent<Camera>();
        return cam;
    }

    [Fact]
    public void The_car_drives_to_pt1_then_the_player_gets_out_reloads_and_the_level_starts()
    {
        var route = Route.Scene2();
        // Patrol and look start off so the test can see the car's hand-over enable them.
        route.patrol.enabled = false;
        var look = route.player.AddComponent<rotationlimit>();
        look.enabled = false;
        var car = Body("car", Vector3.zero);
        var drive = car.AddComponent<move_car>();
        drive.player = route.player;
        drive.cam1 = route.cam;
        drive.cam2 = Camera2().GetComponent<Camera>();
        drive.enemies1 = Menus.Panel("enemies1", false);
        drive.heli = Menus.Panel("heli", false);
        drive.carAudio = Levels.Clip("engine");
        drive.ReloadSound = Levels.Clip("reload");
        var wheel = new GameObject("wheel") { tag = "wheel" };
        new GameObject("wheel2") { tag = "wheel" };
        // pt1 lies 20 units ahead, and the car is expected to stop between 18.5 and 19.2.
        Marker("pt1", "pt1", new Vector3(0, 0, 20));
        Host.Step();
        // After one frame the player is hidden and the car has moved 0.08; the wheel's expected
        // pitch is 4 × 0.02 / 2 radians in degrees, about 2.29°.
        Assert.False(route.player.activeSelf);
        Assert.Equal(0.08f, car.transform.position.z, 3);
        Assert.Equal(4 * 0.02f / 2 * 57.29578f, wheel.transform.eulerAngles.x, 2);

        // The engine volume reaching zero marks the stop, and only the engine clip has played by
        // then.
        Until(() => car.audio.volume == 0, 6);
        Assert.Equal(new[] { "engine" }, Host.sounds);
        float stop = car.transform.position.z;
        Assert.InRange(stop, 18.5f, 19.2f);
        // Hand-over times are measured from each previous event: the player appears about 2 s
        // after the stop and the reload animation about 0.5 s later with its sound. Look control
        // follows about 4 s after that, while the car stays put.
        Assert.Equal(2, Until(() => route.player.activeSelf), 1);
        Assert.Equal(stop, car.transform.position.z);
        Assert.Equal(0.5f, Until(() => route.player.animation.IsPlaying("Reload_")), 1);
        Assert.Equal("reload", Host.sounds[^1]);
        Assert.Equal(4, Until(() => look.enabled), 1);
        Assert.True(route.patrol.enabled && look.enabled);
        // At the end the enemies and heli are shown, and the view returns from cam2 to the main
        // camera.
        Assert.True(drive.enemies1.activeSelf && drive.heli.activeSelf);
        Assert.False(drive.cam2.gameObject.activeSelf);
        Assert.True(route.cam.gameObject.activeSelf);
    }

    [Fact]
    public void The_jeep_backs_to_pt1_on_the_terrain_raises_dust_and_hands_over_to_the_player()
    {
        // Switches this test's world to scene3 after the constructor loaded scene2.
        Host.Reset("scene3");
        var route = Route.Scene3(2);
        route.patrol.enabled = false;
        // Player at y 10 and jeep at y 6 start above the markers' height 2; the jeep is at y 2
        // after one frame, and the player after the hand-over.
        route.player.transform.position = new Vector3(0, 10, 0);
        var look = route.player.AddComponent<rotationlimit>();
        look.enabled = false;
        var jeep = Body("jeep", new Vector3(0, 6, 40));
        var drive = jeep.AddComponent<move_jeep>();
        drive.player = route.player;
        drive.marineTrooperModel = new GameObject("trooper");
        drive.cam1 = route.cam;
        drive.cam2 = Camera2().GetComponent<Camera>();
        drive.cam2.gameObject.SetActive(false);
        drive.enemies1 = Menus.Panel("enemies1", false);
        drive.carAudio = Levels.Clip("engine");
        drive.brakeAudio = Levels.Clip("brake");
        drive.ReloadSound = Levels.Clip("reload");
        drive.PrefabDust = Host.Prefab("dust");
        drive.PrefabDust.tag = "dust";
        // Four wheel objects, and the test later expects four dust objects once the jeep stops.
        drive.wheels = new[] { new GameObject("w0"), new GameObject("w1"), new GameObject("w2"), new GameObject("w3") };
        var body = new GameObject("body");
        // trigger1 at z 30 lies between the jeep's start at 40 and pt1 at 20, and the brake clip
        // is expected about 0.7 s in.
        Marker("trigger1", "Untagged", new Vector3(0, 2, 30));
        Marker("pt1", "pt1", new Vector3(0, 2, 20));
        Host.Step();
        Assert.Equal(2, jeep.transform.position.y);
        // One frame moves the jeep 0.3 toward pt1, backing along −z.
        Assert.Equal(40 - 0.3f, jeep.transform.position.z, 3);
        Assert.Equal(new[] { "engine" }, Host.sounds);
        Host.Run(0.7f);
        Assert.Equal("brake", Host.sounds[^1]);

        Host.Run(0.6f);
        // About 1.3 s in the jeep has stopped: the secondary view is on, the wheels are flagged
        // stopped and dust has spawned.
        Assert.True(customcamera2.SecondaryView);
        Assert.True(move_jeep.wheelsStopped);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("dust").Length);
        float stop = jeep.transform.position.z;
        // 2.04 s later comes the hand-over: the view switches back, the trooper is hidden, the
        // player is shown at y 2 and the jeep has not moved.
        Host.Run(2.04f);
        Assert.False(customcamera2.SecondaryView);
        Assert.False(drive.marineTrooperModel.activeSelf);
        Assert.True(route.player.activeSelf);
        Assert.Equal(2, route.player.transform.position.y);
        Assert.Equal(stop, jeep.transform.position.z);
        Host.Run(1);
        // The dust is gone a second later while the reload animation plays.
        Assert.Empty(GameObject.FindGameObjectsWithTag("dust"));
        Assert.True(route.player.animation.IsPlaying("Reload_"));
        Host.Run(4);
        // body is not assigned to drive, yet it must be inactive by the end; unlike the car, the
        // jeep leaves cam2 on and the main camera off.
        Assert.False(body.activeSelf);
        Assert.True(route.patrol.enabled && look.enabled && drive.enemies1.activeSelf);
        Assert.False(route.cam.gameObject.activeSelf);
        Assert.True(drive.cam2.gameObject.activeSelf);
    }

    [Fact]
    public void Wheels_get_torque_about_x_until_the_jeep_stops()
    {
        // Cleared first because the jeep test leaves this static flag true.
        move_jeep.wheelsStopped = false;
        var wheel = new GameObject("wheel");
        var rb = wheel.AddComponent<Rigidbody>();
        wheel.AddComponent<rotateWheels>();
        Host.Run(0.2f);
        // Torque about x gives negative x spin only; once stopped, the spin must not change at
        // all.
        Assert.True(rb.angularVelocity.x < 0);
        Assert.Equal(0, rb.angularVelocity.y);
        Assert.NotEqual(Quaternion.identity, wheel.transform.rotation);
        move_jeep.wheelsStopped = true;
        Vector3 spin = rb.angularVelocity;
        Host.Run(0.2f);
        Assert.Equal(spin, rb.angularVelocity);
    }

    [Fact]
    public void The_circling_helicopter_stops_at_a_waypoint_shells_and_moves_on()
    {
        var heli = Body("heli", Vector3.zero);
        var path = heli.AddComponent<AutoPaths>();
        path.shellPrefab = Host.Prefab("shell");
        path.heliface = new GameObject("heliface");
        path.heliface.transform.position = new Vector3(5, 5, 5);
        path.trig1 = new GameObject("trig1");
        // heliFace2 has no field on path, yet the waypoint shell below is expected at its (1,2,3)
        // position.
        new GameObject("heliFace2").transform.position = new Vector3(1, 2, 3);
        Host.Run(1);
        // After 1 s the heli circles 15 units from its start, banked to 340° about z.
        Assert.Equal(15, Vector3.Distance(Vector3.zero, heli.transform.position), 0);
        Assert.Equal(340, heli.transform.eulerAngles.z, 0);

        // Placing the waypoint 3 units below the heli in its own frame means it is reached within
        // 0.3 s.
        Marker("waypoint", "triggerWaypoint", heli.transform.position + heli.transform.rotation * new Vector3(0, -3, 0));
        Host.Run(0.3f);
        Vector3 stop = heli.transform.position;
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("shell(Clone)").transform.position);
        Assert.False(path.trig1.activeSelf);
        // The heli holds for about 5 s (still at 4.6 s, moving by 5.0 s), and trig1 comes back
        // about 2.9 s after it moves on.
        Host.Run(4.6f);
        Assert.Equal(stop, heli.transform.position);
        Host.Run(0.4f);
        Assert.NotEqual(stop, heli.transform.position);
        Host.Run(2.6f);
        Assert.False(path.trig1.activeSelf);
        Host.Run(0.3f);
        Assert.True(path.trig1.activeSelf);

        Marker("waypoint2", "triggerWaypoint", heli.transform.position + heli.transform.rotation * new Vector3(0, -3, 0));
        Host.Run(0.3f);
        stop = heli.transform.position;
        Host.Step();
        Assert.Equal(stop, heli.transform.position);
        // At the second waypoint the heli stays until moveHelifunx is called, then moves on the
        // next frame.
        path.moveHelifunx();
        Host.Step();
        Assert.NotEqual(stop, heli.transform.position);
    }

    [Fact]
    public void Shelling_hits_the_player_every_two_seconds_and_fire_sends_one_shell_from_the_face()
    {
        var heli = Body("heli", Vector3.zero);
        var path = heli.AddComponent<AutoPaths>();
        path.shellPrefab = Host.Prefab("shell");
        path.shellPrefab.tag = "shell";
        path.heliface = new GameObject("heliface");
        path.heliface.transform.position = new Vector3(5, 5, 5);
        // Solid player marker 30 units ahead at y 0.5.
        path.player = Marker("player", "player", new Vector3(0, 0.5f, 30), false).transform;
        Host.Step();
        // HeliFirefunx sends one shell from heliface at (5,5,5).
        path.HeliFirefunx();
        Host.Step();
        Assert.Equal(new Vector3(5, 5, 5), GameObject.Find("shell(Clone)").transform.position);
        Host.Run(0.1f);
        // Shelling takes 5 health at once and adds a second shell; one shell is gone 0.84 s later,
        // and the next hit, about 2.14 s after the first, brings health to 990.
        path.Shelling();
        Assert.Equal(995, GameController.MAX_HEALTH);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("shell").Length);
        Host.Run(0.84f);
        Assert.Single(GameObject.FindGameObjectsWithTag("shell"));
        Host.Run(1.2f);
        Assert.Equal(990, GameController.MAX_HEALTH);
    }

    [Fact]
    public void The_waypoint_helicopter_flies_its_loop_firing_at_points_one_two_and_four()
    {
        var heli = Body("heli", new Vector3(0, 20, 0));
        var fly = heli.AddComponent<Helimove_2>();
        var player = new GameObject("player");
        player.transform.position = new Vector3(30, 0, 30);
        fly.shellPrefab = Host.Prefab("shell");
        fly.shell = new GameObject("loaded");
        new GameObject("Gun").transform.position = new Vector3(7, 7, 7);
        var points = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            // Points alternate between x 0 and 50, 50 units apart in z, all at the heli's height
            // 20; the fifth starts with its collider off.
            points[i] = Marker("helipoint" + (i + 1), "Untagged", new Vector3(i % 2 == 0 ? 0 : 50, 20, 50 * (i + 1))).transform;
            points[i].collider.enabled = i != 4;
        }
        (fly.target1, fly.target2, fly.target3, fly.target4, fly.target5) = (points[0], points[1], points[2], points[3], points[4]);
        // Reaching a point turns its collider off.
        Until(() => !points[0].collider.enabled, 3);
        // After point 1 the loaded shell blinks off and back on in 0.2 s steps.
        Assert.True(fly.shell.activeSelf);
        Assert.Equal(0.2f, Until(() => !fly.shell.activeSelf), 1);
        Assert.Equal(0.2f, Until(() => fly.shell.activeSelf), 1);
        Vector3 toPlayer = player.transform.position - heli.transform.position;
        Host.Run(2);
        // Within 2 s the heli faces the player at (30,0,30) within 10°; a shell clone appears at
        // Gun (7,7,7) 2.6 s later and is gone 4 s after that.
        Assert.True(Vector3.Angle(heli.transform.forward, toPlayer) < 10);
        Assert.Equal(2.6f, Until(() => GameObject.Find("shell(Clone)")), 1);
        Assert.Equal(new Vector3(7, 7, 7), GameObject.Find("shell(Clone)").transform.position);
        Assert.Equal(4, Until(() => !GameObject.Find("shell(Clone)")), 1);
        // The lambda runs inside Until in the same iteration, so each check reads the current i.
        for (int i = 1; i < 4; i++) Until(() => !points[i].collider.enabled, 6);
        // Point 5 is switched on only after points 2 to 4 are reached.
        Assert.True(points[4].collider.enabled);
        Until(() => !points[4].collider.enabled, 6);
        // About 2.3 s after point 5, point 2 is re-enabled along with 3 and 4 while point 1 stays
        // off, so the loop repeats from point 2 and the heli heads there.
        Assert.Equal(2.3f, Until(() => points[1].collider.enabled), 1);
        Assert.True(points[2].collider.enabled && points[3].collider.enabled);
        Assert.False(points[0].collider.enabled);
        Vector3 at = heli.transform.position;
        Host.Step();
        Assert.True(Vector3.Distance(heli.transform.position, points[1].position) < Vector3.Distance(at, points[1].position));
    }

    [Fact]
    public void The_waypoint_helicopter_mutes_the_game_when_sound_is_off()
    {
        // With SoundOn False, the first frame of Helimove_2 sets the global listener volume to 0.
        PlayerPrefs.SetString("SoundOn", "False");
        var fly = Body("heli", Vector3.zero).AddComponent<Helimove_2>();
        fly.target1 = new GameObject("helipoint1").transform;
        Host.Step();
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void A_shell_aims_at_the_belly_once_flies_on_and_hurts_the_spine()
    {
        // belly sits at z 10; after one frame the shell faces +z and has moved 0.4.
        new GameObject("belly").transform.position = new Vector3(0, 0, 10);
        var shell = Body("shell", Vector3.zero, true);
        shell.AddComponent<Helishelling>();
        Host.Step();
        Assert.True(Vector3.Angle(shell.transform.forward, Vector3.forward) < 1);
        Assert.Equal(0.4f, shell.transform.position.z, 3);
        // Moving belly sideways leaves the shell's x at 0, so the shell aims only once.
        GameObject.Find("belly").transform.position = new Vector3(10, 0, 0);
        Host.Run(0.2f);
        Assert.Equal(0, shell.transform.position.x, 3);

        // Solid spineBelly target at z 8 in the shell's path; the hit takes 0.05 health.
        Marker("spine", "spineBelly", new Vector3(0, 0, 8), false);
        Host.Run(0.3f);
        Assert.Equal(999.95f, GameController.MAX_HEALTH, 3);
    }

    [Fact]
    public void Rotors_turn_their_fans_by_the_wing_speed()
    {
        var menu = new GameObject("menuHeli").AddComponent<HeliMenuWingSpin>();
        var d = new GameObject("heli").AddComponent<d>();
        var back = new GameObject("backHeli").AddComponent<HeliBackWingSpin>();
        menu.backFan = new GameObject("a"); menu.topfan = new GameObject("b");
        d.backFan = new GameObject("c"); d.topfan = new GameObject("d");
        back.backFan = new GameObject("e");
        Host.Step();
        // Rotations are compared with Quaternion.Angle, so equal rotations with different Euler
        // forms still match.
        foreach (var fan in new[] { menu.backFan, d.backFan })
            Assert.True(Quaternion.Angle(Quaternion.Euler(20, 0, 0), fan.transform.rotation) < 0.1f);
        foreach (var fan in new[] { menu.topfan, d.topfan })
            Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 20), fan.transform.rotation) < 0.1f);
        // backHeli's single fan is expected at 20° about x on top of a 180°, 180° base.
        Assert.True(Quaternion.Angle(Quaternion.Euler(20, 180, 180), back.backFan.transform.rotation) < 0.1f);
    }
}
