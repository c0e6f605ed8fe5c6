// Stand-in for Unity's immediate-mode GUI (UnityEngine): controls record what they draw and buttons/sliders answer the host's taps.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        static GUISkin currentSkin, defaultSkin;
        static List<string> drawing = new List<string>();
        static readonly List<Rect> groups = new List<Rect>();
        static bool pressTaken;
        static int sliderIndex, hotSlider = -1;
        static bool warnedNullTexture;

        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        /// <summary>
        /// The value is stored, but no control here reads it, so unlike Unity it tints nothing.
        /// </summary>
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }

        public static GUISkin skin
        {
            get
            {
                if (currentSkin != null) return currentSkin;
                if (defaultSkin == null) defaultSkin = new GUISkin { name = "GameSkin" };
                return defaultSkin;
            }
            set { currentSkin = value; }
        }

        public static List<string> Drawn { get; private set; } = new List<string>();

        public static bool Button(Rect position, string text) { return DoButton(position, Text(text), null); }
        public static bool Button(Rect position, string text, GUIStyle style) { return DoButton(position, Text(text), style); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return DoButton(position, Image(image), style); }

        /// <summary>
        /// This returns true for the first button in a frame whose rect contains the host's click,
        /// whereas Unity fires on mouse release after a press on the same button.
        /// </summary>
        static bool DoButton(Rect position, string content, GUIStyle style)
        {
            Record("Button", position, content, style);
            if (pressTaken || !Input.guiClick.HasValue || !Hit(position, Input.guiClick.Value)) return false;
            pressTaken = true;
            return true;
        }

        public static void Label(Rect position, string text) { Record("Label", position, Text(text), null); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, Text(text), style); }
        public static void Label(Rect position, Texture image) { Record("Label", position, Image(image), null); }

        public static void Box(Rect position, string text) { Record("Box", position, Text(text), null); }
        public static void Box(Rect position, Texture image, GUIStyle style) { Record("Box", position, Image(image), style); }

        public static void DrawTexture(Rect position, Texture image)
        {
            if (image == null && !warnedNullTexture)
            {
                warnedNullTexture = true;
                Debug.LogWarning("null texture passed to GUI.DrawTexture");
            }
            Record("DrawTexture", position, image == null ? "null" : image.name, null);
        }

        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
        {
            int index = sliderIndex++;
            if (Input.guiPress.HasValue && !pressTaken && Hit(position, Input.guiPress.Value))
            {
                pressTaken = true;
                hotSlider = index;
            }
            if (hotSlider == index && Input.guiHeld)
            {
                Vector2 local = ToLocal(Input.guiPointer);
                float t = position.height == 0f ? 0f : (local.y - (position.y + GroupOffset.y)) / position.height;
                t = t < 0f ? 0f : (t > 1f ? 1f : t);
                value = topValue + (bottomValue - topValue) * t;
            }
            Record("VerticalSlider", position, value.ToString("0.###", CultureInfo.InvariantCulture), null);
            return value;
        }

        /// <summary>
        /// The function runs at once inside a group placed at clientRect, whereas Unity defers
        /// window functions to its own window pass and returns the possibly moved rect.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Record("Window", clientRect, Text(text), null);
            BeginGroup(clientRect);
            try { func(id); }
            finally { EndGroup(); }
            return clientRect;
        }

        static void BeginGroup(Rect position)
        {
            groups.Add(new Rect(position.x + GroupOffset.x, position.y + GroupOffset.y, position.width, position.height));
        }

        static void EndGroup()
        {
            groups.RemoveAt(groups.Count - 1);
        }

        // The top-left corner of the innermost open group, in unscaled GUI pixels.
        internal static Vector2 GroupOffset
        {
            get { return groups.Count == 0 ? Vector2.zero : new Vector2(groups[groups.Count - 1].x, groups[groups.Count - 1].y); }
        }

        static Vector2 ToLocal(Vector2 screenTopLeft)
        {
            Vector3 p = matrix.inverse.MultiplyPoint3x4(new Vector3(screenTopLeft.x, screenTopLeft.y, 0f));
            return new Vector2(p.x, p.y);
        }

        static bool Inside(Rect r, Vector2 p)
        {
            return p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height;
        }

        static bool Hit(Rect position, Vector2 screenTopLeft)
        {
            Vector2 local = ToLocal(screenTopLeft);
            foreach (Rect g in groups)
                if (!Inside(g, local)) return false;
            return Inside(new Rect(position.x + GroupOffset.x, position.y + GroupOffset.y, position.width, position.height), local);
        }

        static string Text(string text)
        {
            return "\"" + (text ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";
        }

        static string Image(Texture image) { return "image:" + (image == null ? "null" : image.name); }

        static void Record(string kind, Rect position, string content, GUIStyle style)
        {
            float x0 = position.x + GroupOffset.x, y0 = position.y + GroupOffset.y;
            float x1 = x0 + position.width, y1 = y0 + position.height;
            Matrix4x4 m = matrix;
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (Vector3 c in new[] { new Vector3(x0, y0, 0f), new Vector3(x1, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f) })
            {
                Vector3 s = m.MultiplyPoint3x4(c);
                if (s.x < minX) minX = s.x;
                if (s.y < minY) minY = s.y;
                if (s.x > maxX) maxX = s.x;
                if (s.y > maxY) maxY = s.y;
            }
            string line = string.Format(CultureInfo.InvariantCulture, "{0} [{1:0},{2:0},{3:0},{4:0}] {5}",
                kind, minX, minY, maxX - minX, maxY - minY, content);
            if (style != null && !string.IsNullOrEmpty(style.name)) line += " (" + style.name + ")";
            drawing.Add(line);
        }

        internal static void BeginFrame()
        {
            drawing = new List<string>();
            pressTaken = false;
            sliderIndex = 0;
            if (Input.guiPress.HasValue || !Input.guiHeld) hotSlider = -1;
            BeginOnGUI();
        }

        internal static void BeginOnGUI()
        {
            matrix = Matrix4x4.identity;
            color = Color.white;
            currentSkin = null;
            groups.Clear();
        }

        internal static void EndFrame()
        {
            Drawn = drawing;
        }

        internal static void ResetState()
        {
            drawing = new List<string>();
            Drawn = new List<string>();
            BeginOnGUI();
            depth = 0;
            defaultSkin = null;
            pressTaken = false;
            sliderIndex = 0;
            hotSlider = -1;
            warnedNullTexture = false;
        }
    }
}
