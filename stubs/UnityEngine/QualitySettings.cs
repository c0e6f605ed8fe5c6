// Stand-in for Unity's QualitySettings (UnityEngine): holds the quality level and shadow distance.
namespace UnityEngine
{
    public static class QualitySettings
    {
        // Unity's six default levels: Fastest, Fast, Simple, Good, Beautiful, Fantastic.
        private const int LevelCount = 6;
        private const int DefaultLevel = 5;
        private static int level = DefaultLevel;

        public static float shadowDistance { get; set; } = 150f;

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            level = Mathf.Clamp(index, 0, LevelCount - 1);
        }

        internal static void ResetState()
        {
            level = DefaultLevel;
            shadowDistance = 150f;
        }
    }
}
