/*
 * Drives the enemy AI components through a simulated host and checks how they move, turn, animate
 * and drain GameController.MAX_HEALTH. Each test builds a player box and soldier objects carrying
 * plain Animation, Rigidbody and AudioSource components, then wires the AI fields by hand. Where
 * the AI types share field names, the wiring goes through dynamic. The tests then advance time
 * with Host.Step and Host.Run and assert on position, yaw, playing clips, spawned clones and
 * health. The constructor resets the static attack switches, pause flags and health that these AI
 * classes share, because static fields keep their values from one test to the next.
 */
using UnityEngine;
using Xunit;

public class EnemyAiTests : World
{
    /// <summary>
    /// Health starts at 1000, so each expected value reads as 1000 minus hits times the per-hit
    /// amount. Every attack switch and grenade flag starts down, so no enemy fires or moves forward
    /// until a test raises one.
    /// </summary>
    public EnemyAiTests() : base("scene1")
    {
        GameController.MAX_HEALTH = 1000;
        GameController.isPause = GameController.showInAppScreen = false;
        StaticEnemyAI.startEnemyAttack = Rifle_GroundEnemy.startEnemyPlayerAttack = wallhiddenenemies.startWallEnemyAttack = false;
        destroyGranadenew.moveEnemyForward = destroyGranadenew.moveEnemyForward2 = false;
    }

    /// <summary>
    /// Shooter and WallEnemy look the player up by the name "player", so this must run before them.
    /// The box height decides whether a scene's line of fire meets it, as the ray-height theory
    /// shows.
    /// </summary>
    static GameObject Player(Vector3 at, float height = 6)
    {
        var player = new GameObject("player") { tag = "player" };
        player.transform.position = at;
        player.AddComponent<BoxCollider>().size = new Vector3(1, height, 1);
        return player;
    }

    /// <summary>
    /// Yaw 180 faces the soldier down -z, and tests that put the player at +z and need it facing
    /// there pass 0. The tests read ai.animation and ai.rigidbody from the components added here.
    /// </summary>
    static GameObject Soldier(string name, Vector3 at, float yaw = 180)
    {
        var soldier = new GameObject(name);
        soldier.transform.position = at;
        soldier.transform.eulerAngles = new Vector3(0, yaw, 0);
        soldier.AddComponent<Animation>();
        soldier.AddComponent<Rigidbody>();
        soldier.AddComponent<AudioSource>();
        return soldier;
    }

    static AnimationClip Clip(string name) => new AnimationClip { name = name };
    /// <summary>
    /// DeltaAngle folds eulerAngles.y from 0..360 into -180..180, so a yaw of 359 reads as -1 and
    /// facing +z reads near 0.
    /// </summary>
    static float Yaw(GameObject go) => Mathf.DeltaAngle(0, go.transform.eulerAngles.y);

    /// <summary>
    /// An existing soldier can be passed in, which lets the patrol test put this AI on the
    /// patrolling body itself. Both distance transforms point at the enemy's own transform and at
    /// the player.
    /// </summary>
    static StaticEnemyAI Static(GameObject player, GameObject enemy = null)
    {
        enemy ??= Soldier("static", Vector3.zero);
        var ai = enemy.AddComponent<StaticEnemyAI>();
        ai.model = ai.enemyForDist = enemy.transform;
        ai.playerForDist = player.transform;
        ai.attackAnim = Clip("Fire");
        ai.idleAnim = Clip("Idle");
        ai.muzzelFlash = Host.Prefab("flash");
        ai.muzzelFlashPosition = enemy;
        ai.prefebBlood = Host.Prefab("blood");
        return ai;
    }

    [Fact]
    public void Static_enemy_turns_to_the_player_fires_and_drains_health_while_its_switch_is_up()
    {
        var player = Player(new Vector3(0, 0, 4));
        var ai = Static(player);
        // After half a second with the switch down, the enemy has turned from yaw 180 to face the
        // player at +z, but it has neither fired nor dealt damage.
        Host.Run(0.5f);
        Assert.True(System.Math.Abs(Yaw(ai.gameObject)) < 5);
        Assert.Equal(1000, GameController.MAX_HEALTH);
        Assert.False(ai.animation.IsPlaying("Fire"));

        // One frame after the switch goes up, the enemy plays Fire, a flash clone appears and 0.2
        // is taken, so damage lands on the very first attack frame.
        StaticEnemyAI.startEnemyAttack = true;
        Host.Step();
        Assert.True(ai.animation.IsPlaying("Fire"));
        Assert.NotNull(GameObject.Find("flash(Clone)"));
        Assert.Equal(999.8f, GameController.MAX_HEALTH, 3);
        // The flash is gone 0.1 s later and back by 0.52 s, while health falls on every frame. The
        // first hit plus 26 frames in 0.52 s gives 27 hits of 0.2, so 1000 - 5.4 = 994.6.
        Host.Run(0.1f);
        Assert.Null(GameObject.Find("flash(Clone)"));
        Host.Run(0.42f);
        Assert.NotNull(GameObject.Find("flash(Clone)"));
        Assert.Equal(1000 - 0.2f * 27, GameController.MAX_HEALTH, 2);

        // A wall box at z 2, between the enemy at 0 and the player at 4, blocks the line of fire,
        // so no damage is taken while it stands there.
        new GameObject("wall").AddComponent<BoxCollider>().size = new Vector3(4, 8, 0.5f);
        GameObject.Find("wall").transform.position = new Vector3(0, 0, 2);
        float before = GameController.MAX_HEALTH;
        Host.Run(0.2f);
        Assert.Equal(before, GameController.MAX_HEALTH);

        GameObject.Find("wall").transform.position = new Vector3(0, 0, 20);
        // With the wall moved away, one 0.2 hit takes 0.1 health below zero, and on that step the
        // blood prefab is spawned.
        GameController.MAX_HEALTH = 0.1f;
        Host.Step();
        Assert.NotNull(GameObject.Find("blood(Clone)"));
    }

    [Theory]
    [InlineData("scene1", 6, 0.2f)]
    [InlineData("scene1", 1.6f, 0)]
    [InlineData("scene2", 1.6f, 0.2f)]
    [InlineData("scene3", 1.6f, 0.3f)]
    public void Static_enemy_damage_and_ray_height_follow_the_scene(string scene, float playerHeight, float damage)
    {
        // Reset switches scenes, and the damage per hit comes from the scene: 0.2 in scene1 and
        // scene2, 0.3 in scene3. In scene1 a 6-high player is hit but a 1.6-high one takes
        // nothing, so that scene's line of fire passes above a short box. Ten frames in 0.2 s give
        // 1000 - damage * 10.
        Host.Reset(scene);
        StaticEnemyAI.startEnemyAttack = true;
        Static(Player(new Vector3(0, 0, 4), playerHeight));
        Host.Run(0.2f);
        Assert.Equal(1000 - damage * 10, GameController.MAX_HEALTH, 2);
    }

    [Fact]
    public void A_dying_static_enemy_stops_turning_and_parachute_detach_frees_the_parachutes()
    {
        var ai = Static(Player(new Vector3(0, 0, 4)));
        ai.tag = "Hillrifleenemy";
        // The death clip loops, so it is still playing when the half second ends. The yaw
        // therefore stays at its starting 180 instead of turning toward the player at +z.
        ai.animation["Daying_on_back"].wrapMode = WrapMode.Loop;
        ai.animation.Play("Daying_on_back");
        Host.Run(0.5f);
        Assert.Equal(180, System.Math.Abs(Yaw(ai.gameObject)), 1);

        var parachute = new GameObject("chute") { tag = "parachute" };
        parachute.transform.SetParent(ai.transform);
        parachute.AddComponent<BoxCollider>().enabled = false;
        // After parachuteDetach, the parachute-tagged child has no parent and has a Rigidbody,
        // Butt_kick plays, and the collider disabled here is enabled again within 1.02 s.
        ai.animation.Stop();
        ai.parachuteDetach();
        Assert.Null(parachute.transform.parent);
        Assert.NotNull(parachute.GetComponent<Rigidbody>());
        Assert.True(ai.animation.IsPlaying("Butt_kick"));
        Host.Run(1.02f);
        Assert.True(parachute.collider.enabled);
    }

    /// <summary>
    /// dynamic binds model, player, muzzelFlash and the other fields by name at run time, so one
    /// helper serves every AI type used here. A misspelt or absent field throws
    /// RuntimeBinderException when the test runs, not at compile time.
    /// </summary>
    static T Shooter<T>(GameObject soldier) where T : MonoBehaviour
    {
        dynamic ai = soldier.AddComponent<T>();
        ai.model = soldier.transform;
        ai.player = GameObject.Find("player").transform;
        ai.muzzelFlash = Host.Prefab("flash");
        ai.muzzelFlashPosition = soldier;
        ai.enemyFootStep = Levels.Clip("step");
        return ai;
    }

    [Fact]
    public void Ground_rifle_enemy_runs_at_the_player_then_stops_faces_and_fires_on_its_switch()
    {
        var player = Player(new Vector3(0, 0, 12));
        var ai = Shooter<Rifle_GroundEnemy>(Soldier("Enemy1a", Vector3.zero, 0));
        ai.moveAnim = Clip("Run");
        ai.attackAnim = Clip("Fire");
        ai.idleAnim = Clip("Idle");
        // Starting at 0 and facing the player at 12, the enemy runs: it covers 4 to 5 units in 0.5
        // s with one footstep sound. It then halts between 7 and 7.5 with all rigidbody motion
        // frozen, and it does not fire while the switch is down.
        Host.Run(0.5f);
        Assert.InRange(ai.transform.position.z, 4, 5);
        Assert.True(ai.animation.IsPlaying("Run"));
        Assert.Equal(new[] { "step" }, Host.sounds);
        Host.Run(0.5f);
        Assert.InRange(ai.transform.position.z, 7, 7.5f);
        Assert.Equal(RigidbodyConstraints.FreezeAll, ai.rigidbody.constraints);
        Assert.False(ai.animation.IsPlaying("Fire"));
        Assert.Equal(1000, GameController.MAX_HEALTH);

        // This enemy fires in spaced shots rather than every frame: 0.2 on the first frame, then
        // only one more 0.2 over the next 0.52 s.
        Rifle_GroundEnemy.startEnemyPlayerAttack = true;
        Host.Step();
        Assert.True(ai.animation.IsPlaying("Fire"));
        Assert.Equal(999.8f, GameController.MAX_HEALTH, 3);
        Host.Run(0.52f);
        Assert.Equal(999.6f, GameController.MAX_HEALTH, 3);

        // Playing Die with StopAll ends the firing, so no more health is lost over another 0.52 s.
        ai.animation.Play("Die", PlayMode.StopAll);
        Host.Run(0.52f);
        Assert.Equal(999.6f, GameController.MAX_HEALTH, 3);
    }

    [Fact]
    public void A_death_clip_freezes_the_ground_rifle_enemy()
    {
        Player(new Vector3(0, 0, 12));
        var ai = Shooter<Rifle_GroundEnemy>(Soldier("Enemy1a", Vector3.zero, 0));
        ai.moveAnim = Clip("Run");
        ai.attackAnim = Clip("Fire");
        // While the looping belt death clip plays, the enemy never moves: z stays 0, the body is
        // frozen and Run never starts.
        ai.animation["Daying_on_belt"].wrapMode = WrapMode.Loop;
        ai.animation.Play("Daying_on_belt");
        Host.Run(0.5f);
        Assert.Equal(0, ai.transform.position.z);
        Assert.Equal(RigidbodyConstraints.FreezeAll, ai.rigidbody.constraints);
        Assert.False(ai.animation.IsPlaying("Run"));
    }

    [Theory]
    [InlineData("scene1", 0.2f)]
    [InlineData("scene4", 0.6f)]
    public void Soldier_walks_in_and_attacks_every_frame_unless_paused(string scene, float damage)
    {
        // scene4 raises the soldier's per-frame damage from 0.2 to 0.6.
        Host.Reset(scene);
        Player(new Vector3(0, 0, 8));
        var ai = Shooter<soldiersAI>(Soldier("soldier", Vector3.zero));
        ai.moveAnim = Clip("Walk");
        ai.attackAnim = Clip("Fire");
        ai.idleAnim = Clip("Idle");
        Host.Step();
        Assert.True(ai.animation.IsPlaying("Walk"));
        // Walking from 0 toward the player at 8, the soldier stops between 3 and 3.2. After that
        // it takes damage on every single frame and plays Fire.
        Host.Run(0.4f);
        Assert.InRange(ai.transform.position.z, 3, 3.2f);
        float before = GameController.MAX_HEALTH;
        Host.Step();
        Assert.Equal(before - damage, GameController.MAX_HEALTH, 3);
        Assert.True(ai.animation.IsPlaying("Fire"));

        // With isPause set, the next frame deals no damage.
        GameController.isPause = true;
        before = GameController.MAX_HEALTH;
        Host.Step();
        Assert.Equal(before, GameController.MAX_HEALTH);

        GameController.isPause = false;
        // A second soldier at z 5 keeps attacking. After ai.death(), Die plays on layer 50, and
        // health still drops by exactly one hit per frame, so the dying soldier adds nothing.
        // About 5 s later its object is destroyed, which Assert.False detects through
        // UnityEngine.Object's bool conversion.
        var other = Shooter<soldiersAI>(Soldier("soldier", new Vector3(0, 0, 5)));
        other.moveAnim = Clip("Walk");
        other.attackAnim = Clip("Fire");
        other.idleAnim = Clip("Idle");
        Host.Step();
        ai.death();
        Assert.True(ai.animation.IsPlaying("Die"));
        Assert.Equal(50, ai.animation["Die"].layer);
        before = GameController.MAX_HEALTH;
        Host.Step();
        Assert.Equal(before - damage, GameController.MAX_HEALTH, 3);
        Host.Run(5.02f);
        Assert.False(ai);
    }

    /// <summary>
    /// Wall enemies need the Shooter fields plus their own stand, squat, die and blood clips and
    /// prefab. The player stands 4 units in front of them.
    /// </summary>
    static wallhiddenenemies WallEnemy()
    {
        Player(new Vector3(0, 0, 4));
        var soldier = Soldier("wall", Vector3.zero);
        var ai = Shooter<wallhiddenenemies>(soldier);
        ai.enemyForDist = soldier.transform;
        ai.playerForDist = GameObject.Find("player").transform;
        ai.attackAnim = Clip("Fire");
        ai.idleAnim = Clip("Idle");
        ai.dieAnim = Clip("Die");
        ai.fromsquattoStand = Clip("Stand");
        ai.fromstandtoSquat = Clip("Squat");
        ai.prefebBlood = Host.Prefab("blood");
        return ai;
    }

    [Fact]
    public void A_wall_enemy_dying_on_its_belt_holds_fire_and_blood_marks_the_killing_step()
    {
        var ai = WallEnemy();
        Host.Step();
        // A looping belt death clip blocks firing even with the switch up. The component still
        // stays enabled, and a blood clone is present after the step with 0.3 health.
        ai.animation["MG_Die_on_belt"].wrapMode = WrapMode.Loop;
        ai.animation.Play("MG_Die_on_belt");
        GameController.MAX_HEALTH = 0.3f;
        wallhiddenenemies.startWallEnemyAttack = true;
        Host.Step();
        Assert.False(ai.animation.IsPlaying("Fire"));
        Assert.True(ai.enabled);
        Assert.NotNull(GameObject.Find("blood(Clone)"));
    }

    [Fact]
    public void Wall_enemy_stands_fires_crouches_and_disables_itself_until_re_enabled()
    {
        var ai = WallEnemy();
        ai.gameObject.AddComponent<enableEnemyScript>();
        Host.Step();
        Assert.True(ai.animation.IsPlaying("Stand"));
        Assert.True(ai.enabled);

        // With the switch raised, one frame takes 0.4, plays Fire, spawns a flash, and the
        // component disables itself in that same frame. About 1 s later it plays Squat, and while
        // it is down the flash goes and no more health is taken.
        wallhiddenenemies.startWallEnemyAttack = true;
        Host.Step();
        Assert.Equal(999.6f, GameController.MAX_HEALTH, 3);
        Assert.True(ai.animation.IsPlaying("Fire"));
        Assert.NotNull(GameObject.Find("flash(Clone)"));
        Assert.False(ai.enabled);
        Host.Run(1.04f);
        Assert.True(ai.animation.IsPlaying("Squat"));
        Host.Run(0.5f);
        Assert.Null(GameObject.Find("flash(Clone)"));
        Assert.Equal(999.6f, GameController.MAX_HEALTH, 3);
        // By 3.5 s later another 0.4 has been taken, so the enemy has fired again, yet the
        // component reads disabled once more.
        Host.Run(3.5f);
        Assert.False(ai.enabled);
        Assert.Equal(999.2f, GameController.MAX_HEALTH, 3);
    }

    [Fact]
    public void Animator_enemy_chases_then_fires_on_the_ground_rifle_switch()
    {
        Player(new Vector3(0, 0, 12));
        var soldier = Soldier("mech", Vector3.zero, 0);
        var ai = Shooter<mechanimenemies>(soldier);
        ai.animator = soldier.AddComponent<Animator>();
        ai.animationValue1 = 2;
        // The 5 set here is overwritten with 0 once the enemy starts chasing. It stays 0, and no
        // damage is dealt, until the shared Rifle_GroundEnemy switch is raised. PlayerStatus then
        // reads 2, the same as animationValue1, as the flash appears and 0.2 is taken.
        ai.animator.SetInteger("PlayerStatus", 5);
        Host.Run(0.2f);
        Assert.Equal(0, ai.animator.GetInteger("PlayerStatus"));
        Assert.True(ai.transform.position.z > 1);
        Host.Run(0.8f);
        Assert.Equal(1000, GameController.MAX_HEALTH);
        Assert.Equal(0, ai.animator.GetInteger("PlayerStatus"));

        Rifle_GroundEnemy.startEnemyPlayerAttack = true;
        Host.Step();
        Assert.Equal(2, ai.animator.GetInteger("PlayerStatus"));
        Assert.NotNull(GameObject.Find("flash(Clone)"));
        Assert.Equal(999.8f, GameController.MAX_HEALTH, 3);

        // Moving the player to 40 sends the enemy chasing again: it covers more than 5 units in a
        // second and deals no damage on the way.
        GameObject.Find("player").transform.position = new Vector3(0, 0, 40);
        float z = ai.transform.position.z;
        Host.Run(1);
        Assert.Equal(999.8f, GameController.MAX_HEALTH, 3);
        Assert.True(ai.transform.position.z > z + 5);
    }

    [Theory]
    [InlineData(typeof(patrolEnemies))]
    [InlineData(typeof(patrolenemys2))]
    public void Patrolling_enemies_hand_over_to_the_static_AI_at_each_stop_until_a_grenade_moves_them(System.Type script)
    {
        // The player is far to the side at x 50. Each patrolling soldier carries a disabled
        // StaticEnemyAI, which is found enabled once the soldier reaches a stop.
        Player(new Vector3(50, 0, 0));
        (GameObject, StaticEnemyAI) Patrol(float x, params float[] stops)
        {
            // The waypoints share the soldier's x, so it walks straight along z through the stops
            // in the order given.
            var soldier = Soldier("patrol", new Vector3(x, 0, 0), 0);
            var guard = Static(GameObject.Find("player"), soldier);
            guard.enabled = false;
            dynamic patrol = soldier.AddComponent(script);
            patrol.model = soldier.transform;
            patrol.patrolPoints = System.Array.ConvertAll(stops, z => new GameObject("p").transform);
            for (int i = 0; i < stops.Length; i++) patrol.patrolPoints[i].position = new Vector3(x, 0, stops[i]);
            patrol.patrolWalkAnimationList = new[] { Clip("Walk") };
            patrol.runAnim = Clip("Run");
            patrol.moveAnim = Clip("Move");
            patrol.attackAnim = Clip("Fire");
            patrol.idleAnim = Clip("Idle");
            return (soldier, guard);
        }
        // The first soldier's stops are 4 then -4, and the other's are 4, 0 and 8. After 1.1 s the
        // first has reached its stop, its guard is enabled, and it stays put for the next half
        // second.
        var (soldier, guard) = Patrol(0, 4, -4);
        var (other, _) = Patrol(-10, 4, 0, 8);
        Host.Run(1.1f);
        Assert.True(guard.enabled);
        Vector3 stop = soldier.transform.position;
        Host.Run(0.5f);
        Assert.Equal(stop, soldier.transform.position);
        dynamic shooter = soldier.GetComponent(script);
        shooter.muzzelFlash = Host.Prefab("flash");
        shooter.muzzelFlashPosition = soldier;
        // Attack is called by hand with a flash wired in. Once Fire is stopped, no Anim invoke is
        // still pending 0.6 s later.
        shooter.Attack();
        soldier.animation.Stop("Fire");
        Host.Run(0.6f);
        Assert.False(((MonoBehaviour)shooter).IsInvoking("Anim"));

        // Each patrol type reacts to its own static grenade flag, so on the next frame both
        // soldiers of that type play Move together.
        if (script == typeof(patrolEnemies)) destroyGranadenew.moveEnemyForward = true; else destroyGranadenew.moveEnemyForward2 = true;
        Host.Step();
        Assert.True(soldier.animation.IsPlaying("Move") && other.animation.IsPlaying("Move"));
        Host.Run(0.5f);
        Assert.True(soldier.transform.position.z < stop.z - 1);
        // Within 2 s the flag is cleared again, and each soldier has reached its next stop: -4 for
        // the first and 0 for the other.
        Host.Run(2);
        Assert.False(destroyGranadenew.moveEnemyForward || destroyGranadenew.moveEnemyForward2);
        Assert.Equal(-4, soldier.transform.position.z, 0);
        Assert.Equal(0, other.transform.position.z, 0);
    }

    [Theory]
    [InlineData("Hillrifleenemy", true)]
    [InlineData("rifleenemy", false)]
    [InlineData("rifleenemy", false, true)]
    public void A_parachute_enemy_lands_on_the_terrain_reloads_freezes_and_sheds_its_parachute(string tag, bool detached, bool dying = false)
    {
        // Falling at 5 units per second from y 3 onto a 1-high terrain box, the enemy lands within
        // half a second and sets the static distance.entered.
        var enemy = Soldier("para", new Vector3(0, 3, 0));
        enemy.tag = tag;
        enemy.AddComponent<BoxCollider>();
        enemy.rigidbody.velocity = new Vector3(0, -5, 0);
        var parachute = new GameObject("chute");
        parachute.transform.SetParent(enemy.transform, false);
        parachute.AddComponent<SphereCollider>().enabled = false;
        var landing = enemy.AddComponent<distance>();
        landing.model = enemy.transform;
        landing.parachute = parachute;
        var ground = new GameObject("ground") { tag = "Terrain" };
        ground.AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        // If a death clip is playing when it lands, neither the reload nor the freeze happens.
        if (dying) enemy.animation.Play("Daying_on_back");
        Host.Run(0.5f);
        Assert.True(distance.entered);
        if (dying)
        {
            Assert.False(enemy.animation.IsPlaying("Reload_standing") || enemy.rigidbody.constraints == RigidbodyConstraints.FreezeAll);
            return;
        }
        // A normal landing plays Reload_standing on layer 30 and freezes the body, and a second
        // later the parachute has a Rigidbody. Only with the Hillrifleenemy tag is the parachute
        // unparented, its collider enabled, and the object destroyed by 1.7 s.
        Assert.True(enemy.animation.IsPlaying("Reload_standing"));
        Assert.Equal(30, enemy.animation["Reload_standing"].layer);
        Assert.Equal(RigidbodyConstraints.FreezeAll, enemy.rigidbody.constraints);
        Assert.Null(parachute.GetComponent<Rigidbody>());
        Host.Run(1);
        Assert.NotNull(parachute.GetComponent<Rigidbody>());
        Assert.Equal(detached, parachute.transform.parent == null);
        Assert.Equal(detached, parachute.collider.enabled);
        Host.Run(0.7f);
        Assert.Equal(detached, !parachute);
    }
}
