using UnityEngine;

/// <summary>The objects that the level scripts look up or are handed, as a level scene holds them.</summary>
public static class Levels
{
    /// <summary>A main camera with GameController, shop and an AudioSource, the character models, "player" and the panels.</summary>
    public static GameController Hud()
    {
        var cam = MainCamera().gameObject;
        cam.AddComponent<AudioSource>();
        var hud = cam.AddComponent<GameController>();
        hud.guiSkin = Menus.Skin(30);
        hud.buttonclick = new AudioClip { name = "click" };
        hud.ribbonbg = Menus.Texture("ribbon");
        hud.scoreTexture = Menus.Texture("score");
        hud.bestscoreTexture = Menus.Texture("best");
        hud.aimSniper = Menus.Texture("scope");
        hud.pausePanel = Menus.Panel("pausePanel", false);
        hud.missionfailPanel = Menus.Panel("missionfailPanel", false);
        hud.showBarrelButton = Menus.Panel("showBarrelButton", false);
        var store = cam.AddComponent<shop>();
        store.skin = Menus.Skin(30, "shop ");
        store.shoptexture = Menus.Texture("shoptexture");
        store.centerBg = Menus.Texture("centerBg");
        store.tickmarked = Menus.Texture("tick");
        store.silenceredimage = Menus.Texture("silencer");
        store.unsilenceredimage = Menus.Texture("unsilenced");
        new GameObject("Marine_character").AddComponent<SkinnedMeshRenderer>();
        new GameObject("AK74M_Scope_LOD0").AddComponent<SkinnedMeshRenderer>();
        new GameObject("player") { tag = "player" }.AddComponent<Animation>();
        return hud;
    }

    public static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>A main camera at the origin looking down +z.</summary>
    public static Camera MainCamera()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        return cam.AddComponent<Camera>();
    }

    /// <summary>An enemy with a box collider, an Animation and a Rigidbody, tagged and named as firebutton looks for.</summary>
    public static GameObject Enemy(string name, string tag, Vector3 at)
    {
        var enemy = new GameObject(name) { tag = tag };
        enemy.transform.position = at;
        enemy.AddComponent<BoxCollider>();
        enemy.AddComponent<Animation>();
        enemy.AddComponent<Rigidbody>();
        return enemy;
    }

    /// <summary>The fire button with its gun, player, effects and sounds, under a main camera.</summary>
    public static firebutton Fire()
    {
        GameController.MAX_HEALTH = 1000;
        GameController.showfirebtn = true;
        GameController.isPause = GameController.levelclear = GameController.showInAppScreen = false;
        Camera cam = MainCamera();
        var go = new GameObject("firebutton");
        go.AddComponent<AudioSource>();
        var fire = go.AddComponent<firebutton>();
        fire.fireb = Menus.Skin(30);
        fire.cam = cam;
        fire.cube = new GameObject("gun");
        fire.player = new GameObject("player").transform;
        fire.player.gameObject.AddComponent<Animation>();
        fire.muzzleFlash = Host.Prefab("muzzle");
        fire.prefebBlood = Host.Prefab("blood");
        fire.headshotpopup = Host.Prefab("headshot");
        fire.ragdollPrefab = Host.Prefab("ragdoll");
        fire.explosionHeli = Host.Prefab("heliExplosion");
        fire.prefabConcrete = Host.Prefab("concrete");
        fire.prefabdust = Host.Prefab("dust");
        fire.prefabwood = Host.Prefab("wood");
        fire.prefabMetal = Host.Prefab("metal");
        fire.grenadeLauncherPrefab = Host.Prefab("launcher");
        fire.FireSound = Clip("fire");
        fire.silencerSound = Clip("silencer");
        fire.playerhitenemy = Clip("hit");
        fire.bullethitboxSound = Clip("box");
        fire.bullethitstoneSound = Clip("stone");
        fire.bullethitmetalSound = Clip("metal");
        fire.ReloadSound = Clip("reload");
        fire.explosionSound = Clip("explosion");
        return fire;
    }
}
