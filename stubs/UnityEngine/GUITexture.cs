// Stand-in for Unity's GUITexture (UnityEngine): a texture placed by its transform (viewport units) and pixel inset.
namespace UnityEngine
{
    public class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
        public Rect pixelInset { get; set; }

        // Screen rectangle (bottom-left origin): centred on the viewport position, sized by the scale, then moved and grown by the inset.
        internal override Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            Vector3 s = transform.localScale;
            float w = Screen.width, h = Screen.height;
            Rect inset = pixelInset;
            return new Rect(p.x * w - s.x * w * 0.5f + inset.x, p.y * h - s.y * h * 0.5f + inset.y,
                s.x * w + inset.width, s.y * h + inset.height);
        }
    }
}
