/*
 * Builds a level route in code: a player carrying the scene's patrol script, its patrol points, a
 * main camera, and enemy waves with matching subpart panels. Route tests use it to walk a level by
 * killing waves. The patrol script type differs per scene, so its fields are filled through a
 * dynamic reference, and the circle markers are filled by reflection.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>A level's route: the player with its patrol script and points, a main camera, and the enemy waves.</summary>
public sealed class Route
{
    public GameObject player;
    public dynamic patrol;
    public enemys waves;
    public GameObject[] groups, subparts;
    public Camera cam;

    /// <summary>Builds the route for the scene's player script, with points 10 apart along z at the given heights.</summary>
    public Route(Type script, int points, int enemiesPerWave, Func<int, float> height = null)
    {
        // Static game flags are reset first because they persist between tests.
        GameController.MAX_HEALTH = 1000;
        GameController.isPause = GameController.onlyGameOver = GameController.zoom = GameController.dontzoomsecondcam = false;
        cam = Levels.MainCamera();
        player = new GameObject("player") { tag = "player" };
        player.AddComponent<Animation>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Rigidbody>();
        patrol = player.AddComponent(script);
        patrol.cam = cam.transform;
        patrol.patrolPoints = Enumerable.Range(0, points).Select(i =>
        {
            var point = new GameObject("point" + i).transform;
            // Point i sits at z 10 × (i + 1), so five points run from z 10 to z 50. Without a
            // height function, y is 0.
            point.position = new Vector3(0, height?.Invoke(i) ?? 0, 10 * (i + 1));
            return point;
        }).ToArray();
        patrol.runAnim = new AnimationClip { name = "Run_Forward_Aim" };
        patrol.patrolWalkAnimationList = new[] { new AnimationClip { name = "Run_Forward_Aim" } };
        patrol.playermovingOnSound = Levels.Clip("steps");
        patrol.fireb = Menus.Skin(30);
        patrol.guiSkin = Menus.Skin(30, "gui ");
        patrol.CheckPostClear = Menus.Texture("checkpost");
        patrol.missionclearPanel = Menus.Panel("missionclearPanel", false);

        waves = new GameObject("enemies").AddComponent<enemys>();
        waves.fireb = Menus.Skin(30);
        groups = new GameObject[points];
        subparts = new GameObject[points];
        for (int w = 0; w < points; w++)
        {
            groups[w] = new GameObject("wave" + w);
            // Only the first wave starts active; later waves wait to be switched on.
            groups[w].SetActive(w == 0);
            for (int e = 0; e < enemiesPerWave; e++)
            {
                var enemy = new GameObject("enemy" + e);
                enemy.transform.SetParent(groups[w].transform, false);
                // Each enemy sits 40 units to the side and 10 × w along z within its wave's group.
                enemy.transform.localPosition = new Vector3(40, 0, 10 * w);
                enemy.AddComponent<CapsuleCollider>();
            }
            subparts[w] = Menus.Panel("subpart" + w, false);
        }
        waves.enemyCollection = groups;
        waves.enemyCollectionsubpart = subparts;
    }

    /// <summary>Kills enemies in a wave as firebutton does (collider off, then Destroy), and runs the frame at whose end they go.</summary>
    public void Kill(int wave, int count = int.MaxValue)
    {
        // Passing true includes inactive children, so waves not yet switched on can be killed too.
        // Take(count) limits how many enemies die.
        foreach (var c in groups[wave].GetComponentsInChildren<CapsuleCollider>(true).Take(count))
        {
            c.enabled = false;
            // Destroy removes the object only at the end of the frame, which is why Kill runs a
            // frame afterwards.
            UnityEngine.Object.Destroy(c.gameObject);
        }
        Host.Step();
    }

    public static Route Scene2()
    {
        var route = new Route(typeof(patrolBehavior_player2), 5, 3);
        route.patrol.takeAnim = new AnimationClip { name = "Standing_Aim_Idle" };
        route.patrol.MEP_F_Isle_top = new GameObject("MEP_F_Isle_top");
        route.patrol.car = new GameObject("car");
        route.patrol.heliEnemy1 = Menus.Panel("heli1", false);
        route.patrol.heliEnemy2 = Menus.Panel("heli2", false);
        route.Circles(typeof(patrolBehavior_player2));
        return route;
    }

    /// <summary>The scene3 route on a flat terrain at the given height, with the check2 marker it hides.</summary>
    public static Route Scene3(float ground)
    {
        var route = new Route(typeof(patrolbehavior_player3), 5, 2, i => ground);
        new GameObject("terrain").AddComponent<Terrain>().transform.position = new Vector3(0, ground, 0);
        new GameObject("check2");
        route.Circles(typeof(patrolbehavior_player3));
        return route;
    }

    void Circles(Type script)
    {
        // The fields are named circlebound for the first marker and circlebound2 to circlebound5
        // for the rest.
        for (int i = 1; i <= 5; i++) script.GetField(i == 1 ? "circlebound" : "circlebound" + i).SetValue(patrol, new GameObject("circle" + i));
    }
}
