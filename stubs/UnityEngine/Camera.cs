// Stand-in for Unity's Camera (UnityEngine): holds its settings and does real screen/viewport/world projection from its transform.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        // The camera's viewport rect in screen pixels, clamped to the screen as Unity does.
        Rect PixelRect()
        {
            Rect r = rect;
            float x0 = Clamp01(r.x), y0 = Clamp01(r.y), x1 = Clamp01(r.x + r.width), y1 = Clamp01(r.y + r.height);
            return new Rect(x0 * Screen.width, y0 * Screen.height, (x1 - x0) * Screen.width, (y1 - y0) * Screen.height);
        }

        static float Clamp01(float v) { return v < 0f ? 0f : (v > 1f ? 1f : v); }

        /// <summary>
        /// This is read-only and always derived from the pixel rect, whereas Unity's aspect can
        /// also be set to override that ratio.
        /// </summary>
        public float aspect
        {
            get
            {
                Rect p = PixelRect();
                return p.height > 0f ? p.width / p.height : 1f;
            }
        }

        // Half extents of the view at distance z along the camera's forward axis.
        void HalfExtents(float z, out float halfW, out float halfH)
        {
            halfH = orthographic ? orthographicSize : z * (float)System.Math.Tan(fieldOfView * 0.5f * System.Math.PI / 180.0);
            halfW = halfH * aspect;
        }

        Vector3 ToCameraSpace(Vector3 world)
        {
            return Quaternion.Inverse(transform.rotation) * (world - transform.position);
        }

        Vector3 FromCameraSpace(Vector3 local)
        {
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = ToCameraSpace(position);
            float halfW, halfH;
            HalfExtents(orthographic ? 1f : c.z, out halfW, out halfH);
            if (halfW == 0f || halfH == 0f) return new Vector3(0.5f, 0.5f, c.z);
            return new Vector3(0.5f + c.x / (2f * halfW), 0.5f + c.y / (2f * halfH), c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfW, halfH;
            HalfExtents(position.z, out halfW, out halfH);
            Vector3 c = new Vector3((position.x - 0.5f) * 2f * halfW, (position.y - 0.5f) * 2f * halfH, position.z);
            return FromCameraSpace(c);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect p = PixelRect();
            return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewport(position));
        }

        Vector3 ScreenToViewport(Vector3 position)
        {
            Rect p = PixelRect();
            float vx = p.width != 0f ? (position.x - p.x) / p.width : 0.5f;
            float vy = p.height != 0f ? (position.y - p.y) / p.height : 0.5f;
            return new Vector3(vx, vy, position.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 start = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 direction = orthographic
                ? transform.rotation * new Vector3(0f, 0f, 1f)
                : start - transform.position;
            return new Ray(start, direction.normalized);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewport(position));
        }
    }
}
