using UnityEngine;

/// <summary>The objects that the level scripts look up or are handed, as a level scene holds them.</summary>
public static class Levels
{
    public static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>A main camera with GameController, shop and an AudioSource, the character models, "player" and the panels.</summary>
    public static GameController Hud()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        var hud = cam.AddComponent<GameController>();
        hud.guiSkin = Menus.Skin(30);
        hud.buttonclick = new AudioClip { name = "click" };
        hud.ribbonbg = Menus.Texture("ribbon");
        hud.scoreTexture = Menus.Texture("score");
        hud.bestscoreTexture = Menus.Texture("best");
        hud.aimSniper = Menus.Texture("scope");
        hud.pausePanel = Inactive("pausePanel");
        hud.missionfailPanel = Inactive("missionfailPanel");
        hud.showBarrelButton = Inactive("showBarrelButton");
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
}
