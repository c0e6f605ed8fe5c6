// Stand-in for Unity's SleepTimeout (UnityEngine): the constants for Screen.sleepTimeout.
namespace UnityEngine
{
    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
