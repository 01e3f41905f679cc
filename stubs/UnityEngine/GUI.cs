// Stand-in for the Unity engine's immediate-mode GUI, as a recorder: each frame OnGUI runs (a layout
// pass before each event, a mouse-down event front to back when the mouse went down, then a repaint
// back to front), the repaint records what is drawn, and a mouse-down inside a button's or toggle's
// rect makes the first such control return so. GUITexture is the Unity 4 screen element.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Records repaint-pass draws into the list passed to GUI.BeginEvent and answers clicks from
    /// Input.mousePosition. GUI.BeginEvent and GUI.BeginScript must run before any control is
    /// called. GUILayout keeps each script's layout-pass nodes so that the following pass can hand
    /// back the rects in the same call order.
    /// </summary>
    public enum GUIEvent { Layout, MouseDown, Repaint }

    /// <summary>One drawn thing of the last frame, in screen pixels from the top left.</summary>
    public class GUIRecord
    {
        public string kind, text, style, owner;
        public Rect rect;
        public float angle, alpha = 1f;
        public bool value;

        public override string ToString()
        {
            string s = kind + " \"" + text + "\" " + rect;
            if (!string.IsNullOrEmpty(style)) s += " style=" + style;
            if (kind == "toggle") s += value ? " on" : " off";
            if (Math.Abs(angle) > 0.01f) s += string.Format(CultureInfo.InvariantCulture, " rotated {0:F1}", angle);
            if (alpha < 1f) s += string.Format(CultureInfo.InvariantCulture, " alpha {0:F2}", alpha);
            return s + " [" + owner + "]";
        }
    }

    public class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public Vector2 contentOffset;
        public GUIStyle() { }
        public GUIStyle(string name) { this.name = name; }
    }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
        public GUIStyle textField = new GUIStyle("textfield");
    }

    public sealed class GUILayoutOption
    {
        internal bool isWidth;
        internal float value;
    }

    public static class GUI
    {
        static GUIEvent current;
        static bool used;
        static List<GUIRecord> records;
        internal static MonoBehaviour script;

        public static GUISkin skin;
        public static int depth;
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        internal static GUIEvent Event { get { return current; } }

        internal static void BeginEvent(GUIEvent e, List<GUIRecord> drawn)
        {
            current = e;
            used = false;
            records = drawn;
        }

        internal static void BeginScript(MonoBehaviour b, bool layout)
        {
            script = b;
            depth = 0; skin = null; color = Color.white; matrix = Matrix4x4.identity;
            GUILayout.Begin(b, layout);
        }

        static bool Layout { get { return GUILayout.layoutPass; } }

        internal static void Record(string kind, Rect r, string text, GUIStyle style, bool value = false)
        {
            if (Layout || current != GUIEvent.Repaint) return;
            Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.center.x, r.center.y, 0));
            Rect shown = new Rect(a.x - r.width / 2, a.y - r.height / 2, r.width, r.height);
            records.Add(new GUIRecord
            {
                kind = kind, rect = shown, text = text ?? "", style = style?.name, value = value,
                angle = matrix.Angle, alpha = color.a, owner = script.GetType().Name
            });
        }

        /// <summary>
        /// In this stub a button or toggle reacts on the mouse-down event inside its rect, and only
        /// the first such control in that event does. Unity's GUI.Button and GUI.Toggle instead
        /// report the click on mouse-up, after a press that began on the same control.
        /// </summary>
        internal static bool Clicked(Rect r)
        {
            if (Layout || current != GUIEvent.MouseDown || used) return false;
            Vector3 m = Input.mousePosition;
            if (!r.Contains(new Vector2(m.x, Screen.height - m.y))) return false;
            used = true;
            return true;
        }

        public static void Label(Rect position, string text) { Label(position, text, null); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text, style); }
        public static void Box(Rect position, string text) { Record("box", position, text, null); }
        public static void DrawTexture(Rect position, Texture image) { Record("texture", position, image?.name, null); }

        public static bool Button(Rect position, string text) { return Button(position, text, null); }
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Record("button", position, text, style);
            return Clicked(position);
        }

        public static bool Toggle(Rect position, bool value, string text) { return Toggle(position, value, text, null); }
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            Record("toggle", position, text, style, value);
            return Clicked(position) ? !value : value;
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            Vector3 p = new Vector3(pivot.x, pivot.y, 0);
            GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one)
                       * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }

    /// <summary>
    /// Automatic layout in two passes, as Unity does: the layout pass collects the groups and the
    /// sizes given by Width and Height; the pass after it hands each call its rect in the same order.
    /// Groups are placed one after the other; FlexibleSpace shares a horizontal group's spare width.
    /// </summary>
    public static class GUILayout
    {
        class Node
        {
            public bool group, horizontal, flexible, space;
            public float w, h;
            public Rect rect;
            public List<Node> kids = new List<Node>();
        }

        internal static bool layoutPass;
        static readonly Dictionary<MonoBehaviour, List<Node>> done = new Dictionary<MonoBehaviour, List<Node>>();
        static List<Node> sequence = new List<Node>();
        static readonly Stack<Node> open = new Stack<Node>();
        static int next;

        internal static void Begin(MonoBehaviour b, bool layout)
        {
            layoutPass = layout;
            open.Clear();
            next = 0;
            if (layout) { sequence = new List<Node>(); done[b] = sequence; }
            else sequence = done.TryGetValue(b, out List<Node> s) ? s : new List<Node>();
        }

        static Node Add(Node n)
        {
            if (layoutPass)
            {
                sequence.Add(n);
                if (open.Count == 0) open.Push(new Node { group = true, rect = new Rect(0, 0, Screen.width, Screen.height) });
                open.Peek().kids.Add(n);
                return n;
            }
            return next < sequence.Count ? sequence[next++] : new Node();
        }

        static Node Element(GUILayoutOption[] options)
        {
            Node n = new Node();
            foreach (GUILayoutOption o in options)
                if (o.isWidth) n.w = o.value; else n.h = o.value;
            return Add(n);
        }

        public static GUILayoutOption Width(float width) { return new GUILayoutOption { isWidth = true, value = width }; }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption { value = height }; }

        public static void BeginArea(Rect screenRect)
        {
            Node n = Add(new Node { group = true, rect = screenRect });
            if (layoutPass) open.Push(n);
        }

        public static void EndArea()
        {
            if (!layoutPass) return;
            Node area = open.Pop();
            Measure(area);
            Place(area, area.rect.x, area.rect.y, area.rect.width);
        }

        /// <summary>
        /// The options passed to BeginHorizontal and BeginVertical are ignored in this stub, so a
        /// group's size comes only from its children. In Unity, GUILayout.Width and
        /// GUILayout.Height given here do size the group.
        /// </summary>
        public static void BeginHorizontal(params GUILayoutOption[] options) { BeginGroup(true); }
        public static void BeginVertical(params GUILayoutOption[] options) { BeginGroup(false); }
        public static void EndHorizontal() { if (layoutPass) open.Pop(); }
        public static void EndVertical() { if (layoutPass) open.Pop(); }

        static void BeginGroup(bool horizontal)
        {
            Node n = Add(new Node { group = true, horizontal = horizontal });
            if (layoutPass) open.Push(n);
        }

        public static void Space(float pixels)
        {
            bool horizontal = layoutPass && open.Count > 0 && open.Peek().horizontal;
            Add(new Node { space = true, w = horizontal ? pixels : 0, h = horizontal ? 0 : pixels });
        }

        public static void FlexibleSpace() { Add(new Node { flexible = true }); }

        public static void Box(Texture image, params GUILayoutOption[] options)
        {
            GUI.Record("box", Element(options).rect, image?.name, null);
        }
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Record("box", Element(options).rect, text, style);
        }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Record("label", Element(options).rect, text, style);
        }
        public static bool Button(string text, params GUILayoutOption[] options) { return Button(text, null, options); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            Rect r = Element(options).rect;
            GUI.Record("button", r, text, style);
            return GUI.Clicked(r);
        }

        static void Measure(Node n)
        {
            if (!n.group) return;
            float w = 0, h = 0;
            foreach (Node k in n.kids)
            {
                Measure(k);
                if (n.horizontal) { w += k.w; h = Math.Max(h, k.h); }
                else { w = Math.Max(w, k.w); h += k.h; }
            }
            n.w = w; n.h = h;
        }

        /// <summary>Places a group's children; a horizontal group takes the width it is given.</summary>
        static void Place(Node n, float x, float y, float width)
        {
            n.rect = new Rect(x, y, n.group && n.horizontal ? width : n.w, n.h);
            if (!n.group) return;
            int flex = 0;
            foreach (Node k in n.kids) if (k.flexible) flex++;
            float spare = n.horizontal && flex > 0 ? Math.Max(0, width - n.w) / flex : 0;
            foreach (Node k in n.kids)
            {
                float kw = k.flexible ? spare : k.w;
                Place(k, x, y, k.group && k.horizontal ? (n.horizontal ? k.w : width) : kw);
                if (k.flexible) k.rect.width = spare;
                if (n.horizontal) x += kw; else y += k.h;
            }
        }
    }

    /// <summary>
    /// A Unity 4 screen element, drawn by the engine: the transform's x and y place it in viewport
    /// units and its scale sizes it, plus pixelInset in pixels; screen y grows upward.
    /// </summary>
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;

        internal Rect ScreenRect()
        {
            Vector3 p = transform.position, s = transform.localScale;
            float w = Screen.width, h = Screen.height;
            return new Rect(p.x * w - s.x * w / 2f + pixelInset.x, p.y * h - s.y * h / 2f + pixelInset.y,
                            s.x * w + pixelInset.width, s.y * h + pixelInset.height);
        }

        public bool HitTest(Vector3 screenPosition)
        {
            return gameObject.activeInHierarchy && ScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y));
        }
    }
}
