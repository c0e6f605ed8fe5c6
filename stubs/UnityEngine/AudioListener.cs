// Stand-in for Unity's AudioListener (UnityEngine): the listener component (only enabled state here).
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public AudioListener() { }
    }
}
