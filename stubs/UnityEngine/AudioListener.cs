// Stand-in for Unity's AudioListener (UnityEngine): the listener component and the global volume it holds.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume = 1f;

        public AudioListener() { }
    }
}
