// Stand-in for the game engine's immediate-mode GUI, written for this project from what its scripts
// call. It is not the engine: nothing is rendered. OnGUI runs once for each queued click and once
// to repaint; the repaint pass records what was drawn (Host.drawn), and a click pass reports which
// control the click landed on. GUI coordinates have their origin at the top left.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, Repaint = 7, Layout = 8, Used = 12 }
    public enum FocusType { Keyboard, Passive }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Event
    {
        public static Event current { get; internal set; } = new Event { type = EventType.Repaint };
        public EventType type;
        public Vector2 mousePosition;
        public EventType GetTypeForControl(int controlID) => type;
        public void Use() => type = EventType.Used;
    }

    public class GUIContent
    {
        public string text = "";
        public Texture image;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyleState
    {
        public Color textColor = new Color(0, 0, 0);
        public Texture2D background;
    }

    public class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            name = other.name; fontSize = other.fontSize; alignment = other.alignment;
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
        }
        /// <summary>One line of the font's size (13 when unset) for each line of the text.</summary>
        public float CalcHeight(GUIContent content, float width) => ((content?.text ?? "").Split('\n').Length) * (fontSize > 0 ? fontSize : 13);
        /// <summary>The current skin's style of that name ("button", "box", "label" or a custom style's name).</summary>
        public static implicit operator GUIStyle(string name) => GUI.skin.GetStyle(name);
        public override string ToString() => name;
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle { name = "label" };
        public GUIStyle button = new GUIStyle { name = "button" };
        public GUIStyle box = new GUIStyle { name = "box" };
        public GUIStyle[] customStyles = new GUIStyle[0];
        public GUIStyle GetStyle(string name) =>
            new[] { label, button, box }.Concat(customStyles).FirstOrDefault(s => s != null && s.name == name) ?? new GUIStyle { name = name };
    }

    public static class GUIUtility
    {
        internal static int nextID;
        public static int hotControl;
        public static int GetControlID(int hint, FocusType focus) => ++nextID;
    }

    /// <summary>One thing the last repaint pass drew: its kind, screen rect, text or texture name, and style.</summary>
    public class GUIRecord
    {
        public string kind;
        public Rect rect;
        public string text;
        public GUIStyle style;
        public override string ToString() =>
            $"{kind} {(int)rect.x},{(int)rect.y} {(int)rect.width}x{(int)rect.height}{(text != "" ? " \"" + text.Replace("\n", " ") + "\"" : "")}{(style != null && style.name != "" ? " [" + style.name + "]" : "")}";
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);
        static GUISkin currentSkin;
        static readonly GUISkin defaultSkin = new GUISkin();
        static readonly Stack<Vector2> groups = new Stack<Vector2>();
        public static GUISkin skin { get => currentSkin ?? defaultSkin; set => currentSkin = value; }
        public static Color color = Color.white;

        static Vector2 Offset => groups.Count == 0 ? Vector2.zero : groups.Peek();
        static void Record(string kind, Rect r, string text, GUIStyle style)
        {
            if (Event.current.type != EventType.Repaint) return;
            Vector2 o = Offset;
            Host.drawn.Add(new GUIRecord { kind = kind, rect = new Rect(r.x + o.x, r.y + o.y, r.width, r.height), text = text ?? "", style = style });
        }
        /// <summary>True when this pass is a click inside r; the click is then used up.</summary>
        static bool Clicked(Rect r)
        {
            Event e = Event.current;
            if (e.type != EventType.MouseDown || !r.Contains(e.mousePosition)) return false;
            e.Use();
            return true;
        }

        public static void Label(Rect r, string text, GUIStyle style) => Record("Label", r, text, style);
        public static void Label(Rect r, GUIContent content, GUIStyle style) => Record("Label", r, content?.text, style);
        public static void Box(Rect r, string text, GUIStyle style) => Record("Box", r, text, style);
        public static void DrawTexture(Rect r, Texture texture) => Record("Texture", r, texture ? texture.name : "(none)", null);
        public static bool Button(Rect r, string text, GUIStyle style)
        {
            Record("Button", r, text, style);
            return Clicked(r);
        }
        public static bool Button(Rect r, Texture image, GUIStyle style) => Button(r, image ? image.name : "", style);

        /// <summary>A grid of buttons, xCount a row; returns the clicked cell, else selected.</summary>
        public static int SelectionGrid(Rect r, int selected, GUIContent[] contents, int xCount, GUIStyle style)
        {
            int rows = (contents.Length + xCount - 1) / xCount;
            float w = r.width / xCount, h = r.height / rows;
            for (int i = 0; i < contents.Length; i++)
                if (Button(new Rect(r.x + i % xCount * w, r.y + i / xCount * h, w, h), contents[i].text, style)) selected = i;
            return selected;
        }

        public static void BeginGroup(Rect r)
        {
            groups.Push(Offset + new Vector2(r.x, r.y));
            Event.current.mousePosition -= new Vector2(r.x, r.y);
        }
        public static void EndGroup()
        {
            Vector2 inner = groups.Pop();
            Event.current.mousePosition += inner - Offset;
        }

        public static Rect Window(int id, Rect r, WindowFunction func, string title)
        {
            Record("Window", r, title, null);
            BeginGroup(r);
            func(id);
            EndGroup();
            return r;
        }
        /// <summary>The host sends no drags, so a window stays where it is.</summary>
        public static void DragWindow(Rect r) { }

        /// <summary>Runs OnGUI for each queued click, then once to repaint, recording what is drawn.</summary>
        internal static void Frame(List<MonoBehaviour> behaviours)
        {
            var passes = Host.clicks.Select(p => new Event { type = EventType.MouseDown, mousePosition = p }).ToList();
            Host.clicks.Clear();
            Host.drawn.Clear();
            passes.Add(new Event { type = EventType.Repaint, mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) });
            foreach (var e in passes)
                foreach (var mb in behaviours.Where(b => b && b.enabled && b.gameObject.activeInHierarchy))
                {
                    if (Engine.FindMethod(mb.GetType(), "OnGUI", 0) == null) continue;
                    Event.current = new Event { type = e.type == EventType.Used ? EventType.Used : e.type, mousePosition = e.mousePosition };
                    currentSkin = null;
                    groups.Clear();
                    GUIUtility.nextID = 0;
                    Engine.Call(mb, "OnGUI");
                    if (Event.current.type == EventType.Used) e.type = EventType.Used;
                }
        }
    }
}
