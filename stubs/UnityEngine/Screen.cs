// Stand-in for Unity's Screen and Resolution (UnityEngine): a 960x640 screen unless the game or host sets another size.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        internal const int DefaultWidth = 960, DefaultHeight = 640;
        const int SystemSettingSleep = -2;

        static int w = DefaultWidth, h = DefaultHeight;

        public static int width { get { return w; } }
        public static int height { get { return h; } }
        public static int sleepTimeout { get; set; } = SystemSettingSleep;

        public static Resolution currentResolution
        {
            get { return new Resolution { width = w, height = h }; }
        }

        /// <summary>
        /// Applies at once and ignores fullscreen, unlike Unity, which switches size and mode when
        /// the frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            if (width <= 0 || height <= 0) return;
            w = width;
            h = height;
        }

        internal static void ResetState()
        {
            w = DefaultWidth;
            h = DefaultHeight;
            sleepTimeout = SystemSettingSleep;
        }
    }
}
