// Stand-in for Unity's GUIStyle and GUIStyleState (UnityEngine): named styles that hold the values the game sets.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        public string name { get; set; } = "";
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public int fontSize { get; set; }

        public GUIStyle() { }

        internal GUIStyle(string name) { this.name = name; }

        public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }

        public override string ToString() { return name; }
    }
}
