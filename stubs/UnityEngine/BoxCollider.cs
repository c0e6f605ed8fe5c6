// Stand-in for Unity's BoxCollider (UnityEngine): holds center/size; bounds follow the transform.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds ComputeBounds() => BoxBounds(center, size);
    }
}
