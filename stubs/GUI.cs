// Stands in for the engine's immediate-mode GUI: nothing is drawn, each call of a frame's OnGUI is
// kept in drawn, in screen pixels (y down) after its groups' offset and clipping, for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public enum ScaleMode { StretchToFill }

    public class GUIStyle { }

    public class Font { }

    public static class GUI {
        /// <summary>What the last frame's OnGUI drew.</summary>
        public static readonly List<string> drawn = new List<string>();
        static readonly Stack<Rect> groups = new Stack<Rect>();

        static Rect Place(Rect position) {
            if (groups.Count == 0) return position;
            Rect group = groups.Peek();
            float x = Math.Max(group.x, group.x + position.x), y = Math.Max(group.y, group.y + position.y);
            return new Rect(x, y, Math.Max(0, Math.Min(group.x + group.width, group.x + position.x + position.width) - x),
                Math.Max(0, Math.Min(group.y + group.height, group.y + position.y + position.height) - y));
        }

        static Rect Draw(string what, Rect position) {
            position = Place(position);
            drawn.Add(what + " at " + position);
            return position;
        }

        public static void Label(Rect position, Texture image, GUIStyle style = null) => Draw("Label " + image.name, position);

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) =>
            Draw("DrawTexture " + image.name, position);

        /// <summary>True in the frame that the left button goes down inside the button.</summary>
        public static bool Button(Rect position, string text, GUIStyle style) {
            Rect r = Draw("Button " + text, position);
            float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
            return Input.GetMouseButtonDown(0) && x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height;
        }

        public static void BeginGroup(Rect position, Texture image = null) =>
            groups.Push(image ? Draw("Group " + image.name, position) : Place(position));

        public static void EndGroup() => groups.Pop();
    }

    public static class GUILayout {
        public static void BeginArea(Rect screenRect) => GUI.BeginGroup(screenRect);

        public static void EndArea() => GUI.EndGroup();

        public static void BeginHorizontal() { }

        public static void EndHorizontal() { }

        public static void FlexibleSpace() { }

        public static void Box(string text) => GUI.drawn.Add("Box " + text);
    }
}
