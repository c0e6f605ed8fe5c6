// Stand-in for Unity's RenderSettings (UnityEngine): the scene's fog, ambient light and skybox values.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity { get; set; } = 0.01f;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Material skybox { get; set; }

        internal static void ResetState()
        {
            fog = false;
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            fogDensity = 0.01f;
            ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            skybox = null;
        }
    }
}
