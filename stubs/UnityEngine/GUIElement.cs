// Stand-in for Unity's GUIElement (UnityEngine): a screen-space element that can tell whether a screen point is inside it.
namespace UnityEngine
{
    public class GUIElement : Behaviour
    {
        internal virtual Rect GetScreenRect() { return new Rect(0f, 0f, 0f, 0f); }

        public bool HitTest(Vector3 screenPosition)
        {
            Rect r = GetScreenRect();
            float x0 = Mathf.Min(r.x, r.x + r.width), x1 = Mathf.Max(r.x, r.x + r.width);
            float y0 = Mathf.Min(r.y, r.y + r.height), y1 = Mathf.Max(r.y, r.y + r.height);
            return screenPosition.x >= x0 && screenPosition.x < x1 && screenPosition.y >= y0 && screenPosition.y < y1;
        }
    }
}
