// Stand-in for Unity's Gizmos (UnityEngine): editor-only scene drawing, which draws nothing in a player.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }
}
