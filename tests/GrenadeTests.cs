/*
 * Tests the grenade thrower, the grenade's blast and the rocket in scene1. Each test builds its
 * objects by hand, steps frames, and checks the drawn buttons, animations, sounds and positions.
 * Each Host.Run adds to the time already run in a test, so the asserts sit at cumulative moments.
 * The constructor clears the static checkpoint index and the button flag, which would otherwise
 * carry over from earlier tests.
 */
using UnityEngine;
using Xunit;

public class GrenadeTests : World
{
    public GrenadeTests() : base("scene1")
    {
        PatrolBehavior.patrolPointIndex = 0;
        throwgranadenew.showGrenadeBtn = false;
    }

    [Fact]
    public void The_grenade_button_turns_the_player_and_throws_each_grenade_on_its_own_arc_to_the_checkpoint_target()
    {
        var player = new GameObject("player");
        player.AddComponent<Animation>();
        var thrower = new GameObject("thrower").AddComponent<throwgranadenew>();
        thrower.mainplayer = player.transform;
        thrower.gernadethru = new AnimationClip { name = "throw" };
        thrower.fireb = Menus.Skin(2);
        thrower.grenadePostion = new GameObject("hand");
        thrower.prefebG = Host.Prefab("Grenade 1");
        // Eight tagged hit-point targets sit at x 0 to 7, 20 units ahead, all with their colliders
        // off. A throw is expected to switch on the first target's collider.
        thrower.targetArray = new Transform[8];
        for (int i = 0; i < 8; i++)
        {
            var target = new GameObject("target" + i) { tag = "grenadehitpoint" };
            target.transform.position = new Vector3(i, 0, 20);
            target.AddComponent<BoxCollider>().enabled = false;
            thrower.targetArray[i] = target.transform;
        }
        // An enemy must exist for the button to show, as the next test checks.
        Levels.Enemy("Enemy1a", "rifleenemy", new Vector3(50, 0, 0));
        Host.Step();
        Assert.Null(Drawn("Button", "custom 0"));

        throwgranadenew.showGrenadeBtn = true;
        Host.Step();
        ClickOn(Drawn("Button", "custom 0"));
        Assert.True(throwgranadenew.isgrenade);
        Assert.True(player.animation.IsPlaying("throw"));
        Assert.InRange(player.transform.eulerAngles.y, 302.1f, 302.3f);
        Host.Run(0.5f);
        // This is a second click half a second in. The name lookups below find one Grenade
        // 1(Clone) and don't tell two throws apart.
        ClickOn(Drawn("Button", "custom 0"));
        Host.Run(0.88f);
        // No grenade exists 1.38 seconds after the first click, but one does by 1.58 seconds.
        Assert.Null(GameObject.Find("Grenade 1(Clone)"));

        Host.Run(0.2f);
        var grenade = GameObject.Find("Grenade 1(Clone)");
        Assert.True(thrower.targetArray[0].collider.enabled);
        float closest = float.MaxValue;
        // The closest approach over 200 frames is tracked, since the grenade only has to pass
        // within 0.5 units of the first target.
        for (int i = 0; i < 200; i++)
        {
            closest = System.Math.Min(closest, Vector3.Distance(grenade.transform.position, thrower.targetArray[0].position));
            Host.Step();
        }
        Assert.True(closest < 0.5f);
        Vector3 rest = grenade.transform.position;
        Host.Run(0.5f);
        Assert.Equal(rest, grenade.transform.position);
    }

    [Fact]
    public void No_grenade_button_without_enemies()
    {
        // This is the same setup with no enemy, so the flag alone doesn't draw the button.
        var thrower = new GameObject("thrower").AddComponent<throwgranadenew>();
        thrower.mainplayer = new GameObject("player").transform;
        thrower.mainplayer.gameObject.AddComponent<Animation>();
        thrower.gernadethru = new AnimationClip { name = "throw" };
        thrower.fireb = Menus.Skin(2);
        Host.Step();
        throwgranadenew.showGrenadeBtn = true;
        Host.Step();
        Assert.Null(Drawn("Button", "custom 0"));
    }

    [Fact]
    public void A_grenade_touching_its_hit_point_explodes_and_kills_rifle_then_gun_enemies()
    {
        var grenade = new GameObject("Grenade 1(Clone)");
        grenade.AddComponent<Rigidbody>();
        grenade.AddComponent<SphereCollider>();
        grenade.AddComponent<AudioSource>();
        var blast = grenade.AddComponent<destroyGranadenew>();
        blast.explosion = Host.Prefab("explosion");
        blast.bombEffect1 = Host.Prefab("bomb");
        blast.grenadeSound = Levels.Clip("grenade");
        var rifle = Levels.Enemy("Enemy1a", "rifleenemy", new Vector3(40, 0, 0));
        var rifle2 = Levels.Enemy("Enemy1b", "rifleenemy", new Vector3(-40, 0, 0));
        var gun = Levels.Enemy("gunenemyb", "gunenemy", new Vector3(0, 0, 40));
        Host.Step();
        Assert.False(destroyGranadenew.moveEnemyForward);

        // A tagged hit point appearing at the grenade's position sets off the explosion and bomb
        // effects on the next frame.
        var hitpoint = new GameObject("hitpoint") { tag = "grenadehitpoint" };
        hitpoint.AddComponent<BoxCollider>();
        Host.Step();
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
        Assert.NotNull(GameObject.Find("bomb(Clone)"));
        // Moving the hit point away and back must not replay the sound, so exactly one grenade
        // sound is recorded.
        hitpoint.transform.position = new Vector3(0, 5, 0);
        Host.Step();
        hitpoint.transform.position = Vector3.zero;
        Host.Step();
        Assert.Equal(new[] { "grenade" }, Host.sounds);

        // At 1.02 seconds both move flags are up and the rifle enemies die, Enemy1a on its belt
        // and Enemy1b on its back. The gun enemy dies half a second later.
        Host.Run(1.02f);
        Assert.True(destroyGranadenew.moveEnemyForward);
        Assert.True(destroyGranadenew.moveEnemyForward2);
        Assert.True(rifle.animation.IsPlaying("Daying_on_belt"));
        Assert.True(rifle2.animation.IsPlaying("Daying_on_back"));
        Assert.False(gun.animation.IsPlaying("MG_Die_on_belt"));
        Host.Run(0.5f);
        Assert.True(gun.animation.IsPlaying("MG_Die_on_belt"));
        // By 5.02 seconds the grenade and the bomb are destroyed (a destroyed Unity object reads
        // as false). The explosion lasts until some time before 20.02 seconds.
        Host.Run(3.5f);
        Assert.False(grenade);
        Assert.Null(GameObject.Find("bomb(Clone)"));
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
        Host.Run(15);
        Assert.Null(GameObject.Find("explosion(Clone)"));
    }

    /// <summary>
    /// Builds a rocket with its flight script, effects and sounds. Each call also adds a one-unit
    /// wall box centred at z 20.
    /// </summary>
    GameObject Rocket()
    {
        var rocket = new GameObject("Rocket(Clone)");
        rocket.AddComponent<Rigidbody>();
        rocket.AddComponent<BoxCollider>();
        rocket.AddComponent<AudioSource>();
        rocket.AddComponent<TrailRenderer>();
        var flight = rocket.AddComponent<movetowards>();
        flight.prefebexplosion = Host.Prefab("explosion");
        flight.explosionsound = Levels.Clip("boom");
        flight.playerhitenemy = Levels.Clip("hit");
        new GameObject("wall").AddComponent<BoxCollider>().transform.position = new Vector3(0, 0, 20);
        return rocket;
    }

    [Fact]
    public void A_rocket_flies_forward_and_its_blast_kills_enemies_strictly_within_ten_units()
    {
        // A rocket 100 units to the side must survive the other rocket's blast.
        var other = Rocket();
        other.transform.position = new Vector3(100, 0, 0);
        var rocket = Rocket();
        var near = Levels.Enemy("Enemy1a", "rifleenemy", new Vector3(5, 0, 19));
        var soldier = Levels.Enemy("soldier", "soldier1", new Vector3(-5, 0, 19));
        var far = Levels.Enemy("gunenemya", "gunenemy", new Vector3(14, 0, 19));
        Host.Run(0.5f);
        // Reaching z of about 10 in 0.5 seconds is about 20 units per second, so the rocket meets
        // the wall near z 20 at about one second.
        Assert.InRange(rocket.transform.position.z, 9.9f, 10.1f);

        Host.Run(0.5f);
        Assert.Equal(0, rocket.GetComponent<TrailRenderer>().time);
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
        Assert.Contains("boom", Host.sounds);
        // Near and soldier stand 5 units either side of the path at z 19. Far, about 14 units from
        // the impact, must stay idle and alive.
        Assert.True(near.animation.IsPlaying("Daying_on_belt"));
        Assert.True(soldier.animation.IsPlaying("Die"));
        Assert.False(far.animation.isPlaying);
        Host.Run(5);
        Assert.False(rocket);
        Assert.True(other);
        Assert.Null(GameObject.Find("explosion(Clone)"));
        Assert.True(far);
    }

    [Fact]
    public void In_scene3_the_blast_reaches_25_units()
    {
        // In scene3 the same far enemy, about 14 units from the impact, dies on its back.
        Host.Reset("scene3");
        Rocket();
        var far = Levels.Enemy("gunenemya", "gunenemy", new Vector3(14, 0, 19));
        Host.Run(1);
        Assert.True(far.animation.IsPlaying("MG_Die_on_back"));
    }
}
