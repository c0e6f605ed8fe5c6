// Stand-in for Unity's AudioClip (UnityEngine): a named clip with a length; a blank clip lasts 1 second.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { }

        public float length { get; internal set; } = 1f;
    }
}
