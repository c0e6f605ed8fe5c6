// Stand-in for Unity's LightmapSettings and LightmapData (UnityEngine): holds the scene's lightmap list.
namespace UnityEngine
{
    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
    }

    public static class LightmapSettings
    {
        private static LightmapData[] maps = new LightmapData[0];

        public static LightmapData[] lightmaps
        {
            get => (LightmapData[])maps.Clone();
            set => maps = value == null ? new LightmapData[0] : (LightmapData[])value.Clone();
        }

        internal static void ResetState() => maps = new LightmapData[0];
    }
}
