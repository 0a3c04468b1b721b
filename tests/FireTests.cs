/*
 * Exercises firebutton through simulated touches, key presses and clicks on its drawn GUI buttons.
 * Each test starts from a level built by Levels.Fire with 50 rounds, 3 grenades, zeroed scores and
 * one frame already run. Tagged targets are placed on the screen-centre line, mostly at z 10, and
 * the tests tap the button. They then check ammo, played clips, spawned clones, sounds and the hit
 * enemy's collider, animation and kill count. Grenade stock, magazines and purchases are read from
 * statics and PlayerPrefs, so several tests set those values first.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FireTests : World
{
    readonly firebutton fire;
    readonly Animation player;

    public FireTests() : base("scene1")
    {
        firebutton.grenadeno = 3;
        GameController.score = GameController.bestScore = 0;
        fire = Levels.Fire();
        player = fire.player.animation;
        // One frame runs before any test, so Drawn can find the buttons on the first lookup.
        Host.Step();
    }

    /// <summary>A finger on the fire button (screen coordinates, origin bottom left) for one frame, then lifted.</summary>
    static void Tap()
    {
        // Began and Ended go out in separate frames so the press counts as a single shot. A Began
        // touch that is never lifted keeps firing, as the held-touch test shows.
        Host.Touch(0, TouchPhase.Began, 1100, 50);
        Host.Step();
        Host.Touch(0, TouchPhase.Ended, 1100, 50);
        Host.Step();
    }

    /// <summary>
    /// Nests depth objects under root and gives only the innermost the head tag and a
    /// SphereCollider, so the hit lands depth levels below root. For example, depth 6 gives
    /// part0..part5 with part5 as the head.
    /// </summary>
    static GameObject Chain(GameObject root, int depth, string headTag)
    {
        Transform parent = root.transform;
        for (int i = 0; i < depth; i++)
        {
            var part = new GameObject("part" + i) { tag = i == depth - 1 ? headTag : "Untagged" };
            part.transform.SetParent(parent, false);
            parent = part.transform;
        }
        parent.gameObject.AddComponent<SphereCollider>();
        return parent.gameObject;
    }

    [Fact]
    public void A_tap_on_the_fire_button_takes_a_round_and_fires_through_the_screen_centre()
    {
        // One tap on the crate spends one of 50 rounds and plays the one-shot clip. It sounds fire
        // then box and leaves muzzle and wood clones, and the muzzle clone is gone within 0.1 s.
        var target = Levels.Enemy("crate", "boxes", new Vector3(0, 0, 10));
        Tap();
        Assert.Equal(49, firebutton.ammo);
        Assert.True(player.IsPlaying("Standing_Fire_One_Shot"));
        Assert.Equal(new[] { "fire", "box" }, Host.sounds);
        Assert.NotNull(GameObject.Find("muzzle(Clone)"));
        Assert.NotNull(GameObject.Find("wood(Clone)"));
        Host.Run(0.1f);
        Assert.Null(GameObject.Find("muzzle(Clone)"));

        // With barrelGained stored as True, the last sound is silencer instead. The crate is also
        // moved out to z 250 before this shot.
        PlayerPrefs.SetString("barrelGained", "True");
        target.transform.position = new Vector3(0, 0, 250);
        Tap();
        Assert.Equal(48, firebutton.ammo);
        Assert.Equal("silencer", Host.sounds[^1]);
    }

    [Fact]
    public void No_round_is_taken_while_the_fire_button_is_hidden_or_off_the_touch()
    {
        // Neither a touch away from the button nor a tap with showfirebtn off takes a round or
        // makes any sound.
        Host.Touch(0, TouchPhase.Began, 300, 300);
        Host.Step();
        GameController.showfirebtn = false;
        Tap();
        Assert.Equal(50, firebutton.ammo);
        Assert.Empty(Host.sounds);
    }

    [Fact]
    public void Two_body_hits_on_the_same_enemy_kill_it_as_each_enemy_keeps_its_own_count()
    {
        // Hits count per enemy. The first enemy is hit once and moved aside, and the second needs
        // its own two hits, so one hit on each kills neither.
        var first = Levels.Enemy("Enemy1a", "rifleenemy", new Vector3(0, 0, 10));
        Tap();
        Assert.True(first.collider.enabled);
        first.transform.position = new Vector3(50, 0, 10);
        var second = Levels.Enemy("Enemy1b", "rifleenemy2", new Vector3(0, 0, 10));
        Tap();
        Assert.True(second.collider.enabled);
        Tap();
        Assert.False(second.collider.enabled);
        Assert.True(second.animation.IsPlaying("Daying_on_back"));
        Assert.True(first.collider.enabled);
        // enemycount rises only after a delay: still 0 right after the kill, 1 by 0.5 s. The body
        // is destroyed by 1.1 s.
        Assert.Equal(0, enemys.enemycount);
        Host.Run(0.5f);
        Assert.Equal(1, enemys.enemycount);
        Host.Run(0.6f);
        Assert.False(second);
        // Back on the line of fire, the first enemy's earlier hit still counts, so one more tap
        // kills it.
        first.transform.position = new Vector3(0, 0, 10);
        Tap();
        Assert.False(first.collider.enabled);
    }

    [Fact]
    public void Kills_within_the_count_delay_each_count()
    {
        var first = Levels.Enemy("Enemy1a", "Hillrifleenemy", new Vector3(0, 0, 10));
        // The second hit clears the FreezeAll set here and plays the belt death for the
        // Hillrifleenemy tag.
        first.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        Tap();
        Tap();
        Assert.Equal(RigidbodyConstraints.None, first.rigidbody.constraints);
        Assert.True(first.animation.IsPlaying("Daying_on_belt"));
        var second = Levels.Enemy("gunenemya", "gunenemy", new Vector3(0, 0, 12));
        Tap();
        Tap();
        Assert.True(second.animation.IsPlaying("MG_Die_on_back"));
        // Both kills fall within the counting delay, and after a second both are counted, giving
        // 2.
        Host.Run(1);
        Assert.Equal(2, enemys.enemycount);
    }

    [Fact]
    public void A_tower_enemy_dies_from_one_hit_and_a_soldier_named_enemy_becomes_a_ragdoll()
    {
        // A towerenemy dies from one hit and is gone by 2.7 s. A soldier1 enemy named enemy is
        // instead deactivated after its second hit, and a ragdoll clone appears.
        var tower = Levels.Enemy("tower", "towerenemy", new Vector3(0, 0, 10));
        Tap();
        Assert.True(tower.animation.IsPlaying("Daying_on_belt"));
        Host.Run(2.7f);
        Assert.False(tower);

        var soldier = Levels.Enemy("enemy", "soldier1", new Vector3(0, 0, 10));
        Tap();
        Tap();
        Assert.False(soldier.activeSelf);
        Assert.NotNull(GameObject.Find("ragdoll(Clone)"));
    }

    [Fact]
    public void A_headshot_kills_through_the_root_six_parents_up_and_scores_100()
    {
        // The root holds the Animation and the enemy tag, while the collider sits six levels down
        // on the headrifle part. One headshot kills the root, scores 100 and, from 0, also sets
        // the best score to 100.
        var root = new GameObject("Enemy1b") { tag = "rifleenemy" };
        root.AddComponent<Animation>();
        root.transform.position = new Vector3(0, 0, 10);
        var head = Chain(root, 6, "headrifle");
        Tap();
        Assert.False(head.collider.enabled);
        Assert.True(root.animation.IsPlaying("Daying_on_back"));
        Assert.Equal(100, GameController.score);
        Assert.Equal(100, GameController.bestScore);
        Assert.NotNull(GameObject.Find("headshot(Clone)"));
        Host.Run(1.1f);
        Assert.False(root);
    }

    [Fact]
    public void A_soldier_headshot_kills_through_the_direct_parent()
    {
        // For headsoldier1 the enemy root is the direct parent, one level up, and it plays Die.
        var root = new GameObject("soldier") { tag = "soldier2" };
        root.AddComponent<Animation>();
        root.transform.position = new Vector3(0, 0, 10);
        Chain(root, 1, "headsoldier1");
        Tap();
        Assert.True(root.animation.IsPlaying("Die"));
        Assert.Equal(100, GameController.score);
    }

    [Fact]
    public void Two_hits_destroy_a_helicopter_with_an_explosion()
    {
        // The first helicopter takes one hit and is moved aside. The second survives its own first
        // hit and is destroyed by its second, while the first stays intact, so hits count per
        // helicopter.
        var other = Levels.Enemy("heli", "HeliEffct", new Vector3(0, 0, 10));
        Tap();
        other.transform.position = new Vector3(50, 0, 10);
        var heli = Levels.Enemy("heli", "HeliEffct", new Vector3(0, 0, 10));
        Tap();
        Assert.True(heli);
        Assert.Contains("explosion", Host.sounds);
        Tap();
        Assert.False(heli);
        Assert.True(other);
    }

    [Theory]
    [InlineData("boxes", "wood", "box")]
    [InlineData("Terrain", "dust", "box")]
    [InlineData("concrete", "concrete", "stone")]
    [InlineData("sandbags", "concrete", "stone")]
    [InlineData("metal", "metal", "metal")]
    public void Surfaces_spawn_their_effect_and_sound(string tag, string effect, string sound)
    {
        // Each tag maps to an effect clone and a final sound. Terrain shares the box sound but
        // spawns dust, and concrete and sandbags share both the effect and the sound.
        Levels.Enemy("surface", tag, new Vector3(0, 0, 10));
        Tap();
        Assert.NotNull(GameObject.Find(effect + "(Clone)"));
        Assert.Equal(sound, Host.sounds[^1]);
    }

    [Fact]
    public void A_held_touch_fires_every_fifth_of_a_second_until_a_finger_lifts()
    {
        // A held touch fires every 0.2 s, so half a second spends 2 to 4 rounds.
        Host.Touch(0, TouchPhase.Began, 1100, 50);
        Host.Run(0.5f);
        Assert.InRange(firebutton.ammo, 46, 48);
        // The count is read after another finger lifts elsewhere. Once the firing finger lifts as
        // well, no further rounds are spent.
        Host.Touch(1, TouchPhase.Ended, 300, 300);
        Host.Step();
        int left = firebutton.ammo;
        Host.Touch(0, TouchPhase.Ended, 1100, 50);
        Host.Run(0.5f);
        Assert.Equal(left, firebutton.ammo);
    }

    [Fact]
    public void Left_control_fires_only_where_the_host_stands_in_for_the_editor()
    {
        // Left Control fires only when Host.platform reports the Windows editor. No round goes on
        // the first frame, then one round goes and fireClicked is set.
        Host.HoldKey(KeyCode.LeftControl);
        Host.Step();
        Assert.Equal(50, firebutton.ammo);
        Host.platform = RuntimePlatform.WindowsEditor;
        Host.Step();
        Assert.Equal(49, firebutton.ammo);
        Assert.True(firebutton.fireClicked);
    }

    [Fact]
    public void Reload_button_pulses_at_zero_ammo_and_refills_the_magazine_blocking_rounds_for_one_clip()
    {
        // At zero ammo the reload button is drawn, and its width pulses between only two values,
        // 153 and 179, across 100 frames.
        firebutton.ammo = 0;
        var widths = new HashSet<int>();
        for (int i = 0; i < 100; i++)
        {
            Host.Step();
            widths.Add((int)Drawn("Button", "custom 19").rect.width);
        }
        Assert.Equal(new HashSet<int> { 153, 179 }, widths);

        // Clicking reload refills to 50, stores one magazine, plays Reload_ with its sound and
        // hides the button. A tap right after takes no round.
        ClickOn(Drawn("Button", "custom 19"));
        Assert.Equal(50, firebutton.ammo);
        Assert.Equal(1, PlayerPrefs.GetInt("magazines"));
        Assert.True(player.IsPlaying("Reload_"));
        Assert.Equal("reload", Host.sounds[^1]);
        Assert.Null(Drawn("Button", "custom 19"));

        Tap();
        Assert.Equal(50, firebutton.ammo);
        // After a second, with the grenade button clicked in between, a tap spends a round
        // normally again.
        Host.Run(0.5f);
        ClickOn(Drawn("Button", "custom 14"));
        Host.Run(0.5f);
        Tap();
        Assert.Equal(49, firebutton.ammo);

        // Three more reloads bring the stored magazines to 4, and on the next frame
        // FreemagazinessGained is stored as True.
        for (int i = 0; i < 3; i++)
        {
            firebutton.ammo = 0;
            Host.Step();
            ClickOn(Drawn("Button", "custom 19"));
        }
        Host.Step();
        Assert.Equal(4, PlayerPrefs.GetInt("magazines"));
        Assert.Equal("True", PlayerPrefs.GetString("FreemagazinessGained"));
    }

    [Fact]
    public void An_empty_magazine_takes_no_round_and_fires_nothing()
    {
        Levels.Enemy("crate", "boxes", new Vector3(0, 0, 10));
        // With an empty magazine, a tap leaves ammo at 0 and plays no sound.
        firebutton.ammo = 0;
        Tap();
        Assert.Equal(0, firebutton.ammo);
        Assert.Empty(Host.sounds);
    }

    [Fact]
    public void The_grenade_button_arms_a_grenade_for_the_next_shot()
    {
        Levels.Enemy("Enemy1a", "rifleenemy", new Vector3(0, 0, 10));
        fire.cube.transform.position = new Vector3(2, 0, 0);
        // The grenade button arms a grenade, spends one of the 3 and saves the 2 left under
        // level1grenadeno. The next shot disarms it again.
        ClickOn(Drawn("Button", "custom 14"));
        Assert.True(firebutton.grenadeTaken);
        Assert.Equal(2, firebutton.grenadeno);
        Assert.Equal(2, PlayerPrefs.GetInt("level1grenadeno"));

        Tap();
        Assert.False(firebutton.grenadeTaken);
        var launched = GameObject.Find("launcher(Clone)");
        // The launcher spawns at the cube's position at (2, 0, 0). It points toward (0, 0, 9.5) on
        // the centre line, a direction of (-2, 0, 9.5).
        Assert.Equal(new Vector3(2, 0, 0), launched.transform.position);
        Assert.True(Vector3.Angle(launched.transform.forward, new Vector3(-2, 0, 9.5f)) < 1);
    }

    [Fact]
    public void After_a_purchase_the_grenade_button_spends_the_purchased_stock()
    {
        // Once grenadePurchased is True, a click takes the stock from level1grenadeno, turning 5
        // into 4, and the label reads 4/3.
        PlayerPrefs.SetString("grenadePurchased", "True");
        PlayerPrefs.SetInt("level1grenadeno", 5);
        Host.Step();
        ClickOn(Drawn("Button", "custom 14"));
        Assert.True(firebutton.grenadeTaken);
        Assert.Equal(4, PlayerPrefs.GetInt("level1grenadeno"));
        Assert.NotNull(Drawn("Label", "4/3"));
    }
}
