// Stand-in for the engine's immediate-mode GUI and input: a GUI pass records what it draws, a button
// answers the click of its frame; keys and touches are set by the host for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 64;
    }

    public enum TextAnchor { UpperLeft = 0, MiddleCenter = 4 }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
        public TextAnchor alignment;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
        public GUIStyle label = new GUIStyle { name = "label" };
    }

    // GUI coordinates start top-left.
    public class Event
    {
        public static Event current = new Event();
        public Vector2 mousePosition;
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        // The point of this frame's click, if any; the first button under it takes it.
        public static Vector2? click;
        // What the last GUI pass drew.
        public static readonly List<string> drawn = new List<string>();

        public static void DrawTexture(Rect position, Texture image) { drawn.Add("texture " + position + " " + image); }

        public static void Label(Rect position, string text, GUIStyle style) { drawn.Add("label " + position + " style " + style.name + " \"" + text + "\""); }

        public static bool Button(Rect position, string text, GUIStyle style) { return Press(position, style, " \"" + text + "\""); }

        public static bool Button(Rect position, Texture image, GUIStyle style) { return Press(position, style, " " + image); }

        static bool Press(Rect position, GUIStyle style, string content)
        {
            drawn.Add("button " + position + " style " + style.name + content);
            if (click == null || !position.Contains(click.Value)) return false;
            click = null;
            return true;
        }
    }

    public enum KeyCode { None = 0, Escape = 27, LeftControl = 306, Mouse0 = 323 }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    // Touch and Input coordinates start bottom-left.
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();
        static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && heldBefore.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        internal static void EndFrame() { heldBefore = new HashSet<KeyCode>(held); }
    }
}
