// Stand-in for the Unity player's display: a text dump of the level, the last frame's GUI and the visible TextMeshes.
using System.Text;

namespace UnityEngine
{
    public static class HostScreen
    {
        public static string Dump()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("level: ").Append(Application.loadedLevelName).Append('\n');
            foreach (string line in GUI.Drawn) sb.Append(line).Append('\n');
            foreach (TextMesh t in Object.FindObjectsOfType<TextMesh>())
            {
                if (t == null) continue;
                Renderer r = t.GetComponent<Renderer>();
                if (r != null && !r.enabled) continue;
                sb.Append("text: ").Append((t.text ?? "").Replace("\r", "").Replace("\n", "\\n")).Append('\n');
            }
            return sb.ToString();
        }
    }
}
