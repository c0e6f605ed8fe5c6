// Stand-in for the Unity player's touch/keyboard source: the host's queue of taps, swipes and keys (x,y from the top-left).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class HostInput
    {
        internal enum Kind { Tap, Swipe, Key }

        internal sealed class Command
        {
            public Kind kind;
            public Vector2 from, to;
            public KeyCode key;
        }

        internal const int SwipeMoves = 5;
        internal static readonly Queue<Command> queue = new Queue<Command>();

        public static void Tap(float x, float y)
        {
            queue.Enqueue(new Command { kind = Kind.Tap, from = new Vector2(x, y) });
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
