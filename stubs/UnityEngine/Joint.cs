// Stand-in for Unity's Joint, CharacterJoint and SpringJoint (UnityEngine): hold their values, no simulation.
namespace UnityEngine
{
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public Vector3 anchor { get; set; }
    }

    public class CharacterJoint : Joint
    {
    }

    public class SpringJoint : Joint
    {
        public float spring { get; set; } = 2f;
        public float damper { get; set; } = 0.2f;
        public float maxDistance { get; set; }
    }
}
