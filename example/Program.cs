// The start: does the engine's part of opening the first screen. It builds the objects that the
// menu scripts look up or are handed, adds MainMenu (or Startup, named on the command line), and
// runs frames driven by typed lines: click X Y, key NAME, press METHOD, wait SECONDS.
using System;
using System.Linq;
using UnityEngine;

public static class Menus
{
    /// <summary>A skin whose custom styles are named prefix and their index.</summary>
    public static GUISkin Skin(int styles, string prefix = "custom ") =>
        new GUISkin { customStyles = Enumerable.Range(0, styles).Select(i => new GUIStyle { name = prefix + i }).ToArray() };
    public static Texture2D Texture(string name) => new Texture2D(1, 1) { name = name };
    public static GameObject Panel(string name, bool active = true)
    {
        var panel = new GameObject(name);
        panel.SetActive(active);
        return panel;
    }

    /// <summary>The main menu: camera, listener, panels, lock and level buttons, and MainMenu on the camera.</summary>
    public static MainMenu MainMenu()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        var menu = cam.AddComponent<MainMenu>();
        menu.mySkin = Skin(20);
        menu.cam = cam;
        menu.AudioListenerObj = Panel("AudioListenerObj");
        menu.buttonClick = new AudioClip { name = "click" };
        menu.bg_wall = Texture("bg_wall");
        menu.texTitle = Texture("title");
        menu.helpScreen = Texture("helpScreen");
        menu.generalOfficerScreen = Texture("generalOfficerScreen");
        menu.levelPanel = Panel("levelPanel", false);
        menu.quitPanel = Panel("quitPanel", false);
        menu.level2btn = Panel("level2btn"); menu.level3btn = Panel("level3btn"); menu.level4btn = Panel("level4btn");
        menu.level2lockbtn = Panel("level2lockbtn"); menu.level3lockbtn = Panel("level3lockbtn"); menu.level4lockbtn = Panel("level4lockbtn");
        return menu;
    }

    /// <summary>The stage menu: a camera with Startup, its styles and background.</summary>
    public static Startup Startup()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        var startup = cam.AddComponent<Startup>();
        startup.startgameStyle = new GUIStyle { name = "new game" };
        startup.continueStyle = new GUIStyle { name = "continue" };
        startup.quitStyle = new GUIStyle { name = "quit" };
        startup.textStyle = new GUIStyle { name = "text" };
        startup.blackStyle = new GUIStyle { name = "shadow" };
        startup.listStyle = new GUIStyle { name = "list", fontSize = 30 };
        startup.background = Texture("background");
        startup.shieldLevel = 2; startup.bombLevel = 3; startup.bonusLevelInterval = 3;
        return startup;
    }
}

public static class Program
{
    static int loads, urls;

    public static void Main(string[] args)
    {
        Host.Reset();
        MonoBehaviour script = args.Contains("Startup") ? Menus.Startup() : Menus.MainMenu();
        Host.Step();
        Print();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2) continue;
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "click": Host.Click(float.Parse(words[1]), float.Parse(words[2])); Host.Step(); break;
                case "key": Host.Key(Enum.Parse<KeyCode>(words[1])); Host.Step(); break;
                case "press": script.GetType().GetMethod(words[1])?.Invoke(script, null); Host.Step(); break;
                case "wait": Host.Run(float.Parse(words[1])); break;
                default: Console.WriteLine("lines: click X Y | key NAME | press METHOD | wait SECONDS"); continue;
            }
            Print();
        }
    }

    /// <summary>What the last frame drew, the active panels, and any scene load, URL or quit since the last print.</summary>
    static void Print()
    {
        foreach (var record in Host.drawn) Console.WriteLine("  " + record);
        var panels = new[] { "levelPanel", "quitPanel", "level2btn", "level3btn", "level4btn", "level2lockbtn", "level3lockbtn", "level4lockbtn" };
        Console.WriteLine("  active: " + string.Join(", ", panels.Where(p => GameObject.Find(p))));
        foreach (var scene in Host.loads.Skip(loads)) Console.WriteLine("  loaded scene " + scene);
        foreach (var url in Host.urls.Skip(urls)) Console.WriteLine("  opened " + url);
        if (Host.quit) Console.WriteLine("  quit");
        loads = Host.loads.Count;
        urls = Host.urls.Count;
    }
}
