// Stand-in for Unity's GUISkin (UnityEngine): the built-in styles plus custom styles found by name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUISkin : Object
    {
        public GUIStyle box { get; set; } = new GUIStyle("box");
        public GUIStyle label { get; set; } = new GUIStyle("label");
        public GUIStyle button { get; set; } = new GUIStyle("button");
        public GUIStyle window { get; set; } = new GUIStyle("window");
        public GUIStyle verticalSlider { get; set; } = new GUIStyle("verticalslider");
        public GUIStyle verticalSliderThumb { get; set; } = new GUIStyle("verticalsliderthumb");
        public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];

        readonly Dictionary<string, GUIStyle> missing = new Dictionary<string, GUIStyle>(System.StringComparer.OrdinalIgnoreCase);

        internal GUIStyle FindStyle(string styleName)
        {
            // Only these six built-ins are searched; Unity's skin also holds textField, toggle and
            // others, which here resolve only through customStyles or the fallback.
            foreach (GUIStyle s in new[] { box, label, button, window, verticalSlider, verticalSliderThumb })
                if (s != null && string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase)) return s;
            if (customStyles != null)
                foreach (GUIStyle s in customStyles)
                    if (s != null && string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase)) return s;
            return null;
        }

        // Unity warns and falls back when a skin lacks the style; the fallback keeps the asked name so screen dumps show it.
        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle s = FindStyle(styleName);
            if (s != null) return s;
            if (!missing.TryGetValue(styleName ?? "", out s))
            {
                Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
                s = new GUIStyle(styleName ?? "");
                missing[styleName ?? ""] = s;
            }
            return s;
        }
    }
}
