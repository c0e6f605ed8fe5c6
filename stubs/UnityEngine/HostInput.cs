// Stand-in for the Unity player's touch/keyboard source: the host's queue of taps, held touches, swipes and keys (x,y from the top-left).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class HostInput
    {
        internal enum Kind { Tap, Hold, Swipe, Key }

        internal sealed class Command
        {
            public Kind kind;
            public Vector2 from, to;
            public KeyCode key;
            public float seconds;
        }

        internal const int SwipeMoves = 5;
        internal static readonly Queue<Command> queue = new Queue<Command>();

        public static void Tap(float x, float y)
        {
            queue.Enqueue(new Command { kind = Kind.Tap, from = new Vector2(x, y) });
        }

        // A finger put down at the point and lifted after that many seconds.
        public static void Hold(float x, float y, float seconds)
        {
            queue.Enqueue(new Command { kind = Kind.Hold, from = new Vector2(x, y), seconds = seconds });
        }

        public static void Swipe(float x1, float y1, float x2, float y2)
        {
            queue.Enqueue(new Command { kind = Kind.Swipe, from = new Vector2(x1, y1), to = new Vector2(x2, y2) });
        }

        public static void Key(KeyCode key)
        {
            queue.Enqueue(new Command { kind = Kind.Key, key = key });
        }
    }
}
