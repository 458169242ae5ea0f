// Stand-in for Unity's immediate-mode GUI: nothing is rendered. Each window, label and button drawn
// in a frame is kept, with the GUI.color it was drawn in, for the host to read, and a button is
// pressed by the host naming its label.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Font : Object
    {
    }

    public class GUISkin : Object
    {
        public Font font { get; set; }
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        /// <summary>The stand-in's own, for the host: what this frame drew, as "window: title",
        /// "button: label" or the label's text, each with its colour.</summary>
        public static readonly List<KeyValuePair<string, Color>> drawn = new List<KeyValuePair<string, Color>>();

        /// <summary>The stand-in's own: the label of the button that the player presses in the next
        /// frame.</summary>
        public static string pressed;

        private static readonly GUISkin DefaultSkin = new GUISkin();

        static GUI()
        {
            color = Color.white;
        }

        public static GUISkin skin
        {
            get { return DefaultSkin; }
        }

        public static Color color { get; set; }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            drawn.Add(new KeyValuePair<string, Color>("window: " + text, color));
            func(id);
            return clientRect;
        }

        public static void BringWindowToFront(int windowID)
        {
        }

        public static void DragWindow()
        {
        }

        public static bool Button(Rect position, string text)
        {
            drawn.Add(new KeyValuePair<string, Color>("button: " + text, color));
            return text == pressed;
        }
    }

    public static class GUILayout
    {
        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        public static void FlexibleSpace()
        {
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption();
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.drawn.Add(new KeyValuePair<string, Color>(text, GUI.color));
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.Button(new Rect(), text);
        }
    }
}
