// The host side of the engine stand-in (not part of the engine's own API): what the example and
// the tests use to feed input, run frames, build scenes and read what the game did.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>What the last repaint pass drew.</summary>
        public static readonly List<GUIRecord> drawn = new List<GUIRecord>();
        /// <summary>Names of the clips played, in order.</summary>
        public static readonly List<string> sounds = new List<string>();
        /// <summary>Scenes loaded, URLs opened, and whether the game asked to quit.</summary>
        public static readonly List<string> loads = new List<string>();
        public static readonly List<string> urls = new List<string>();
        public static bool quit;
        /// <summary>Builders run when their scene is loaded.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Vector2> clicks = new List<Vector2>();

        internal static void Sound(AudioClip clip) => sounds.Add(clip ? clip.name : "(none)");

        /// <summary>Empties the world and the records, and forgets unsaved settings, as a fresh start of the game.</summary>
        public static void Reset(string level = "MainMenu")
        {
            Engine.DestroyAll();
            Physics.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
            drawn.Clear(); sounds.Clear(); loads.Clear(); urls.Clear(); clicks.Clear(); scenes.Clear();
            quit = false;
            Time.timeScale = 1; Time.time = 0; Time.deltaTime = 0;
            Screen.width = 1280; Screen.height = 720;
            Application.loadedLevelName = level;
            Application.pending = null;
            Application.platform = RuntimePlatform.Android;
            AudioListener.volume = 1;
            GUIUtility.hotControl = 0;
            GUI.color = Color.white;
            Random.rng = new System.Random(1);
        }

        /// <summary>A prefab: an object outside the scene (not found, not run) for Instantiate to copy in.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name) { asset = true };
            Engine.objects.Remove(prefab);
            return prefab;
        }

        public static RuntimePlatform platform { get => Application.platform; set => Application.platform = value; }

        /// <summary>Runs one frame of dt real seconds (scaled by Time.timeScale).</summary>
        public static void Step(float dt = 0.02f)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Engine.Frame();
            Input.EndFrame();
        }
        /// <summary>Runs frames of dt until seconds of real time have passed.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (int i = 0; i < Math.Round(seconds / dt); i++) Step(dt);
        }

        /// <summary>A click at a GUI point (origin top left) in the next frame; the pointer moves there.</summary>
        public static void Click(float x, float y)
        {
            MoveMouse(x, y);
            clicks.Add(new Vector2(x, y));
        }
        /// <summary>Moves the pointer to a GUI point (origin top left).</summary>
        public static void MoveMouse(float x, float y) => Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        public static void MouseButton(int button, bool held) { if (held) Input.buttons.Add(button); else Input.buttons.Remove(button); }
        public static void Axis(string name, float value) => Input.axes[name] = value;

        /// <summary>Presses the key in the next frame only.</summary>
        public static void Key(KeyCode key) { HoldKey(key); Input.taps.Add(key); }
        public static void HoldKey(KeyCode key) { if (Input.held.Add(key)) Input.down.Add(key); }
        public static void ReleaseKey(KeyCode key) => Input.held.Remove(key);

        /// <summary>Sets the touch of a finger at a screen point (origin bottom left); an ended touch goes after the next frame.</summary>
        public static void Touch(int finger, TouchPhase phase, float x, float y, float dx = 0, float dy = 0)
        {
            Input.touchList.RemoveAll(t => t.fingerId == finger);
            Input.touchList.Add(new Touch { fingerId = finger, phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) });
        }
    }
}
