// Stand-in for Unity's LineRenderer (UnityEngine): holds its points, widths and colours.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        private Vector3[] points = new Vector3[0];

        public LineRenderer() { }

        internal float startWidth = 1f;
        internal float endWidth = 1f;
        internal Color startColor = Color.white;
        internal Color endColor = Color.white;

        public void SetVertexCount(int count)
        {
            var next = new Vector3[Mathf.Max(0, count)];
            for (int i = 0; i < next.Length && i < points.Length; i++) next[i] = points[i];
            points = next;
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= points.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            var next = (Vector3[])points.Clone();
            next[index] = position;
            points = next;
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }
}
