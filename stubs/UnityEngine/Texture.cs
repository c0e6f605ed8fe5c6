// Stand-in for Unity's Texture (UnityEngine): an image asset with a size (blank 64x64 placeholder unless made otherwise).
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int w = 64, h = 64;

        public int width { get { return w; } }
        public int height { get { return h; } }
    }
}
