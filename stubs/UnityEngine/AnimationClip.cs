// Stand-in for Unity's AnimationClip (UnityEngine): a named clip with a length; a blank clip lasts 1 second.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public AnimationClip() { }

        public float length { get; internal set; } = 1f;
    }
}
