// Stand-in for the game engine's animation, audio, drawing and asset types, written for this
// project from what its scripts call. It is not the engine: these are records that the host can
// read (what plays, what sounds, what is shown), not renderers or mixers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        public string name;
        public int layer;
        public float speed = 1;
        public float time;
        /// <summary>Seconds the clip lasts; the host may set it. A clip that does not loop stops at its end.</summary>
        public float length = 1;
        public WrapMode wrapMode;
        public bool enabled;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;

        public AnimationState this[string name]
        {
            get
            {
                // Any name gets a state here, made on first use, and Play always returns true;
                // Unity gives null for a name with no clip, and its Play returns false.
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
                return s;
            }
        }

        /// <summary>Starts the clip (a clip already playing is not rewound); StopAll stops every other clip, StopSameLayer those on its layer.</summary>
        public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState s = this[name];
            foreach (var other in states.Values)
                if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer)) other.enabled = false;
            if (!s.enabled) s.time = 0;
            s.enabled = true;
            return true;
        }
        /// <summary>
        /// fadeLength is ignored here and the clip starts at once as with Play, whereas Unity
        /// blends the clips over fadeLength seconds.
        /// </summary>
        public void CrossFade(string name, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) => Play(name, mode);
        public void Stop() { foreach (var s in states.Values) s.enabled = false; }
        public void Stop(string name) => this[name].enabled = false;
        public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.enabled;
        public bool isPlaying => states.Values.Any(s => s.enabled);

        internal void Advance(float dt)
        {
            foreach (var s in states.Values.Where(s => s.enabled))
            {
                s.time += dt * s.speed;
                if (s.time >= s.length && s.wrapMode != WrapMode.Loop && s.wrapMode != WrapMode.PingPong && s.wrapMode != WrapMode.ClampForever)
                    s.enabled = false;
            }
        }
        internal override void Cloned() =>
            states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Value.name, layer = p.Value.layer, speed = p.Value.speed, length = p.Value.length, wrapMode = p.Value.wrapMode });
    }

    public class Animator : Behaviour
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
        internal override void Cloned() => integers = new Dictionary<string, int>(integers);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; Host.Sound(clip); }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);
        /// <summary>
        /// volumeScale is ignored here; Unity scales the clip's loudness by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Host.Sound(clip);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Host.Sound(clip);
        /// <summary>
        /// position and volume are ignored here; Unity plays the clip from a temporary source
        /// placed at position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Host.Sound(clip);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Material
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        internal override void Cloned() => material = new Material { color = material.color, mainTexture = material.mainTexture };
    }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer
    {
        public float time = 5;
    }

    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public static class Resources
    {
        /// <summary>The texture whose file in the Resources folder beside the build is named path, or null.</summary>
        public static Object Load(string path) => Load(path, typeof(Texture));
        public static Object Load(string path, Type type)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            bool found = Directory.Exists(dir) && Directory.EnumerateFiles(dir).Any(f => Path.GetFileNameWithoutExtension(f) == path);
            // Only texture types can be found here, and a found one is a new 1 by 1 Texture2D,
            // while Unity returns the asset stored in the build under that path.
            return found && type.IsAssignableFrom(typeof(Texture2D)) ? new Texture2D(1, 1) { name = path } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception e) => Console.Error.WriteLine(e);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Where the editor's menu lists a script: nothing to list here.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName) { }
    }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }
    /// <summary>The phone's busy indicator: nothing to show here.</summary>
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
    }
}
