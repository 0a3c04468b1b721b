/*
 * Walks each scene's route by building it with Route, running frames and killing waves. The tests
 * check the player's movement, the checkpoint messages, the next wave after a clear, the saved
 * clear flags and best scores, and the clear panel's buttons. ClearCheckpoint is the shared step:
 * kill the wave at the current checkpoint, check the clear message, then wait for the following
 * wave. The constructor resets the static clear, score and menu values because statics outlive a
 * single test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RouteTests : World
{
    /// <summary>
    /// These are the heights of the five scene1 patrol points, passed to the route by index.
    /// </summary>
    static readonly float[] scene1Heights = { -2.671233f, -2.742358f, -3.297385f, -3.978652f, -4.428612f };

    public RouteTests() : base("scene1")
    {
        MainMenu.level_window = false;
        GameController.levelclear = false;
        GameController.score = 0;
        GameController.bestScore = 0;
    }

    Route Scene1()
    {
        var route = new Route(typeof(PatrolBehavior), 5, 4, i => scene1Heights[i]);
        route.patrol.takeAnim = new AnimationClip { name = "Split" };
        route.patrol.mySkin = Menus.Skin(30, "my ");
        route.patrol.openedmap = Menus.Texture("map");
        route.patrol.secretMapText = Menus.Texture("secret");
        return route;
    }

    /// <summary>Clears the wave at the checkpoint the player stands at and checks the message, then waits for the next wave.</summary>
    static void ClearCheckpoint(Route route, int checkpoint, string message, float nextWave = 4)
    {
        route.Kill(checkpoint);
        Host.Step();
        Assert.False(route.groups[checkpoint]);
        Assert.True(enemys.showLevelClearMessage);
        Assert.True(GameController.LevelClearMessage);
        if (message != null) Assert.NotNull(Drawn("Label", message));
        // The extra 0.04 seconds is a small margin past the wave delay.
        Host.Run(nextWave + 0.04f);
        Assert.True(route.groups[checkpoint + 1].activeSelf);
        Assert.False(enemys.showLevelClearMessage);
    }

    [Fact]
    public void Scene1_runs_checkpoint_to_checkpoint_and_clears_the_level_at_the_fifth()
    {
        Route route = Scene1();
        // For the first 1.5 seconds the player is still heading to point 0. By 2.1 seconds it
        // stands within 0.5 units of the point, playing Split. A second later the fire, crosshair,
        // sniper and grenade controls, the enemy attacks and a zoomed field of view follow. The
        // objective label shows at 3.6 seconds and is gone by 5.2.
        Host.Run(1.5f);
        Assert.Equal(0, PatrolBehavior.patrolPointIndex);
        Assert.False(route.player.animation.IsPlaying("Split"));
        Host.Run(0.6f);
        Assert.True(Vector3.Distance(route.player.transform.position, route.patrol.patrolPoints[0].position) < 0.5f);
        Assert.True(route.player.animation.IsPlaying("Split"));
        Assert.False(GameController.showfirebtn);

        Host.Run(1);
        Assert.True(GameController.showfirebtn && GameController.showcrossAir && GameController.showSniperButton);
        Assert.True(StaticEnemyAI.startEnemyAttack && Rifle_GroundEnemy.startEnemyPlayerAttack && wallhiddenenemies.startWallEnemyAttack);
        Assert.True(throwgranadenew.showGrenadeBtn);
        Assert.True(route.cam.fieldOfView < 60);
        Host.Run(0.5f);
        Assert.NotNull(Drawn("Label", "Objective: Kill 10 enemies"));
        Host.Run(1.6f);
        Assert.Null(Drawn("Label", "Objective: Kill 10 enemies"));

        // countenemy is set to 3 so the test can see that clearing the checkpoint resets it to 0.
        firebutton.countenemy = 3;
        ClearCheckpoint(route, 0, "Good job!!!");
        Assert.Equal(1, PatrolBehavior.patrolPointIndex);
        Assert.True(route.player.animation.IsPlaying("Crouch_Forwar_Weapon"));
        Assert.False(StaticEnemyAI.startEnemyAttack || Rifle_GroundEnemy.startEnemyPlayerAttack || throwgranadenew.showGrenadeBtn);
        Assert.Equal(0, firebutton.countenemy);

        // messages[0] is unused because checkpoint 0 was cleared above.
        string[] messages = { null, "Going good !!!", "Great work !!!", "Tremendous job !!!" };
        for (int checkpoint = 1; checkpoint < 4; checkpoint++)
        {
            Host.Run(3.5f);
            ClearCheckpoint(route, checkpoint, messages[checkpoint]);
        }
        Host.Run(3.5f);
        // The final wave sets Level1Clear, saves score 640 and best score 320 under bestScore1,
        // and pauses time.
        GameController.score = 640;
        GameController.bestScore = 320;
        route.Kill(4);
        Host.Step();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("True", PlayerPrefs.GetString("Level1Clear"));
        Assert.Equal(640, PlayerPrefs.GetInt("score"));
        Assert.Equal(320, PlayerPrefs.GetInt("bestScore1"));

        // The my 19 button opens the map, then gui 5 loads scene2.
        ClickOn(Drawn("Button", "my 19"));
        Assert.NotNull(Drawn("Texture", "map"));
        ClickOn(Drawn("Button", "gui 5"));
        Assert.Equal(new[] { "scene2" }, Host.loads);
    }

    [Fact]
    public void A_wave_shows_its_subpart_when_its_enemies_drop_to_the_scene_count()
    {
        Route route = Scene1();
        Host.Step();
        Assert.Equal(10, enemys.totalenemies);
        // Disabling a collider alone doesn't count. Of the four enemies, destroying one (the first
        // child, the same one just disabled) leaves three and shows the subpart without clearing
        // the wave.
        route.groups[0].GetComponentsInChildren<CapsuleCollider>()[0].enabled = false;
        Host.Step();
        Assert.False(route.subparts[0].activeSelf);
        route.Kill(0, 1);
        Host.Step();
        Assert.True(route.subparts[0].activeSelf);
        Assert.False(enemys.showLevelClearMessage);
    }

    [Fact]
    public void A_wave_that_is_not_yet_switched_on_is_not_cleared()
    {
        Route route = Scene1();
        Host.Step();
        // Wave 1 is still inactive, so destroying all of its enemies and three of wave 0 must not
        // clear anything. The wave 1 group object itself survives.
        route.Kill(1);
        route.Kill(0, 3);
        Host.Step();
        Assert.False(enemys.showLevelClearMessage);
        Assert.True(route.groups[1]);
    }

    [Theory]
    [InlineData("scene1", 1, 13)]
    [InlineData("scene2", 0, 16)]
    [InlineData("scene3", 1, 14)]
    [InlineData("scene4", 2, 5)]
    public void The_objective_count_follows_the_scene_and_checkpoint(string scene, int checkpoint, int total)
    {
        // The waves here are empty, inactive panels, so the expected totals rest on the scene and
        // the checkpoint index alone. The static index of every scene's script is set to the same
        // value.
        Host.Reset(scene);
        var waves = new GameObject("enemies").AddComponent<enemys>();
        waves.fireb = Menus.Skin(30);
        waves.enemyCollection = Enumerable.Range(0, 14).Select(i => Menus.Panel("wave" + i, false)).ToArray();
        waves.enemyCollectionsubpart = waves.enemyCollection;
        PatrolBehavior.patrolPointIndex = patrolBehavior_player2.patrolPointIndex = patrolbehavior_player3.patrolPointIndex = patrolbehavior_player4.patrolPointIndex = checkpoint;
        Host.Step();
        Assert.Equal(total, enemys.totalenemies);
    }

    [Fact]
    public void Scene3_waits_for_box_colliders_too_and_scene4_sends_the_next_wave_after_one_second()
    {
        Host.Reset("scene3");
        var route = Route.Scene3(0);
        // In scene3, a box-collider crate inside wave 0 must also be destroyed before the wave
        // counts as cleared; disabling its collider is not enough.
        var crate = new GameObject("crate");
        crate.transform.SetParent(route.groups[0].transform, false);
        crate.AddComponent<BoxCollider>();
        Host.Step();
        route.Kill(0);
        Host.Step();
        Assert.False(enemys.showLevelClearMessage);
        crate.GetComponent<BoxCollider>().enabled = false;
        Host.Step();
        Assert.False(enemys.showLevelClearMessage);
        Object.Destroy(crate);
        Host.Run(0.04f);
        Assert.True(enemys.showLevelClearMessage);

        Host.Reset("scene4");
        route = Scene4();
        Host.Step();
        route.Kill(0);
        Host.Step();
        Assert.True(enemys.showLevelClearMessage);
        // In scene4 the next wave is active 1.02 seconds after the clear, and enemyactivestatus is
        // set.
        Host.Run(1.02f);
        Assert.True(route.groups[1].activeSelf);
        Assert.True(enemys.enemyactivestatus);
    }

    [Fact]
    public void The_clear_panel_buttons_go_to_the_menu_replay_or_the_next_level()
    {
        Route route = Scene1();
        Host.Step();
        // Time is paused as it is on the clear panel, yet the menu button must still load
        // MainMenu, open the level window and save the score.
        Time.timeScale = 0;
        GameController.score = 75;
        route.patrol.clear_menuftn();
        Host.Step();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(MainMenu.level_window);
        Assert.Equal(75, PlayerPrefs.GetInt("score"));

        Host.Reset("scene2");
        route = Route.Scene2();
        Host.Step();
        route.patrol.clear_replayftn();
        Host.Step();
        Assert.Equal(new[] { "scene2" }, Host.loads);
        Host.Reset("scene3");
        route = Route.Scene3(0);
        // The scene3 next button loads scene4, and the test expects the time scale to be back at
        // 1.
        route.patrol.clear_nextftn();
        Host.Step();
        Assert.Equal(new[] { "scene4" }, Host.loads);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Scene2_brings_in_the_helicopters_hides_circle_bounds_and_clears_at_the_fifth()
    {
        Host.Reset("scene2");
        Route route = Route.Scene2();
        Host.Step();
        // Scene2 hides MEP_F_Isle_top on its first frame, destroys the car by 2.1 seconds and
        // shows both helicopters by 3.2 seconds.
        Assert.False(route.patrol.MEP_F_Isle_top.activeSelf);
        Host.Run(2.1f);
        Assert.False(route.patrol.car);
        Host.Run(1.1f);
        Assert.True(route.patrol.heliEnemy1.activeSelf && route.patrol.heliEnemy2.activeSelf);
        ClearCheckpoint(route, 0, "Good job");
        // Clearing checkpoint 0 removes circle1 and circle2 but keeps circle3. Circle5 is gone
        // once checkpoint 3 is cleared.
        Assert.False(GameObject.Find("circle1") || GameObject.Find("circle2"));
        Assert.True(GameObject.Find("circle3"));
        for (int checkpoint = 1; checkpoint < 4; checkpoint++)
        {
            Host.Run(2.5f);
            ClearCheckpoint(route, checkpoint, null);
        }
        Assert.False(GameObject.Find("circle5"));
        Host.Run(2.5f);
        GameController.bestScore = 210;
        route.Kill(4);
        Host.Step();
        Assert.Equal(0, Time.timeScale);
        Assert.True(route.patrol.missionclearPanel.activeSelf);
        Assert.Equal("True", PlayerPrefs.GetString("Level2Clear"));
        // Scene2 saves its best score under bestScore1+2, and scene3 saves under bestScore1+2+3
        // below.
        Assert.Equal(210, PlayerPrefs.GetInt("bestScore1+2"));
    }

    [Fact]
    public void Scene3_keeps_the_player_on_the_terrain_and_clears_at_the_fifth()
    {
        Host.Reset("scene3");
        // On terrain at height 3, the player's y must equal 3 after the first frame.
        var route = Route.Scene3(3);
        var check2 = GameObject.Find("check2");
        Host.Step();
        Assert.Equal(3, route.player.transform.position.y);
        for (int checkpoint = 0; checkpoint < 4; checkpoint++)
        {
            Host.Run(checkpoint == 0 ? 3 : 2.5f);
            ClearCheckpoint(route, checkpoint, null);
        }
        Assert.False(check2.activeSelf);
        Host.Run(2.5f);
        GameController.bestScore = 99;
        route.Kill(4);
        Host.Step();
        Assert.True(route.patrol.missionclearPanel.activeSelf);
        Assert.Equal("True", PlayerPrefs.GetString("Level3Clear"));
        Assert.Equal(99, PlayerPrefs.GetInt("bestScore1+2+3"));
    }

    Route Scene4()
    {
        // Scene4 has 14 points with two enemies each, and its shack fields are set by reflection.
        // The firebutton's audio and the camera script start off. Four soldiers stand 30 units
        // either side at z 60.
        var route = new Route(typeof(patrolbehavior_player4), 14, 2);
        foreach (var name in new[] { "MEP_Shack_06", "Shack_04", "Shack_05a", "Shack_05b", "Shack_05c" })
            typeof(patrolbehavior_player4).GetField(name).SetValue(route.patrol, new GameObject(name));
        var fire = new GameObject("firebutton");
        fire.AddComponent<AudioSource>().enabled = false;
        route.patrol.firebutton = fire;
        route.cam.gameObject.AddComponent<CameraPosition>().enabled = false;
        foreach (var (name, x) in new[] { ("SoldierColor9", 30f), ("SoldierColor5", -30f), ("SoldierColor16", 30f), ("SoldierColor14", -30f) })
            new GameObject(name).transform.position = new Vector3(x, 0, 60);
        return route;
    }

    [Fact]
    public void Scene4_freezes_at_checkpoints_turns_to_the_marked_soldiers_and_clears_at_the_fourteenth()
    {
        Host.Reset("scene4");
        Route route = Scene4();
        Rigidbody body = route.player.rigidbody;
        Host.Run(1.3f);
        // By 1.3 seconds the player is frozen at the first checkpoint and the firebutton's audio
        // is on.
        Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
        Assert.True(route.patrol.firebutton.GetComponent<AudioSource>().enabled);
        for (int checkpoint = 0; checkpoint < 13; checkpoint++)
        {
            if (checkpoint > 0) Host.Run(1.3f);
            Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
            if (checkpoint == 5)
            {
                // At checkpoint 5 the player turns to within 5 degrees of SoldierColor9, measured
                // on the horizontal plane. The camera script is enabled 0.6 seconds after that.
                Host.Run(0.5f);
                Vector3 toSoldier = GameObject.Find("SoldierColor9").transform.position - route.player.transform.position;
                Assert.True(Vector3.Angle(route.player.transform.forward, new Vector3(toSoldier.x, 0, toSoldier.z)) < 5);
                Host.Run(0.6f);
                Assert.True(route.cam.GetComponent<CameraPosition>().enabled);
            }
            if (checkpoint == 8 || checkpoint == 10 || checkpoint == 12)
            {
                // Shacks are removed at checkpoints 8, 10 and 12.
                Host.Run(1.1f);
                Assert.Null(GameObject.Find(checkpoint == 8 ? "MEP_Shack_06" : checkpoint == 10 ? "Shack_04" : "Shack_05a"));
            }
            ClearCheckpoint(route, checkpoint, null, 1.02f);
            Host.Step();
            // After each clear the body is unfrozen and the static index has moved on by one.
            Assert.Equal(RigidbodyConstraints.None, body.constraints);
            Assert.Equal(checkpoint + 1, patrolbehavior_player4.patrolPointIndex);
        }
        Host.Run(1.3f);
        route.Kill(13);
        Host.Step();
        Assert.True(route.patrol.missionclearPanel.activeSelf);
        Assert.True(GameController.levelclear);
        Vector3 stopped = route.player.transform.position;
        // Standard error is captured for two seconds after the final clear, then restored in
        // finally so later tests keep the real stream. Nothing may be written to it, the index
        // must stay at 13 (the last point), and the player must not move.
        var errors = new System.IO.StringWriter();
        var stderr = System.Console.Error;
        System.Console.SetError(errors);
        try { Host.Run(2); }
        finally { System.Console.SetError(stderr); }
        Assert.Equal("", errors.ToString());
        Assert.Equal(13, patrolbehavior_player4.patrolPointIndex);
        Assert.Equal(stopped, route.player.transform.position);
        Assert.True(enemys.showLevelClearMessage);
        Assert.True(GameController.LevelClearMessage);
    }
}
