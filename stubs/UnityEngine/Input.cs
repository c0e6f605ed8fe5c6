// Stand-in for Unity's Input (UnityEngine): touches, simulated mouse and keys fed frame by frame from HostInput's queue.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        sealed class Finger
        {
            public int id;
            public Vector2 pos, prev;
            public TouchPhase phase;
            public int heldFrames;
            public readonly Queue<Vector2> steps = new Queue<Vector2>();
        }

        static readonly List<Finger> fingers = new List<Finger>();
        static Touch[] current = new Touch[0];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static int busyFrames;
        static Vector3 mousePos;
        static bool mouseUp;

        // Pointer state for GUI, in top-left (OnGUI) pixels.
        internal static Vector2? guiClick;
        internal static Vector2? guiPress;
        internal static bool guiHeld;
        internal static Vector2 guiPointer;

        public static int touchCount { get { return current.Length; } }

        public static Touch[] touches { get { return (Touch[])current.Clone(); } }

        public static Touch GetTouch(int index) { return current[index]; }

        public static Vector3 mousePosition { get { return mousePos; } }

        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        /// <summary>
        /// Only button 0 can report a release in this stub; Unity reports it for any mouse button.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static void BeginFrame()
        {
            DropFinished();
            keysDown.Clear();
            guiClick = null;
            guiPress = null;

            foreach (Finger f in fingers)
            {
                f.prev = f.pos;
                if (f.steps.Count > 0) { f.pos = f.steps.Dequeue(); f.phase = TouchPhase.Moved; }
                else if (f.heldFrames > 0) { f.heldFrames--; f.phase = TouchPhase.Stationary; }
                else f.phase = TouchPhase.Ended;
            }

            if (busyFrames > 0) busyFrames--;
            if (busyFrames == 0 && HostInput.queue.Count > 0) Start(HostInput.queue.Dequeue());

            Publish();
        }

        static void Start(HostInput.Command c)
        {
            switch (c.kind)
            {
                case HostInput.Kind.Tap:
                    AddFinger(c.from);
                    guiClick = c.from;
                    busyFrames = 2;
                    break;
                case HostInput.Kind.Hold:
                    int frames = Mathf.CeilToInt((float)(c.seconds / Time.FrameStep - 1e-4));
                    AddFinger(c.from).heldFrames = frames;
                    guiClick = c.from;
                    busyFrames = frames + 2;
                    break;
                case HostInput.Kind.Swipe:
                    Finger f = AddFinger(c.from);
                    for (int i = 1; i <= HostInput.SwipeMoves; i++)
                        f.steps.Enqueue(Vector2.Lerp(c.from, c.to, (float)i / HostInput.SwipeMoves));
                    busyFrames = HostInput.SwipeMoves + 2;
                    break;
                case HostInput.Kind.Key:
                    keysDown.Add(c.key);
                    busyFrames = 2;
                    break;
            }
        }

        static Finger AddFinger(Vector2 at)
        {
            int id = 0;
            while (fingers.Exists(f => f.id == id)) id++;
            Finger n = new Finger { id = id, pos = at, prev = at, phase = TouchPhase.Began };
            fingers.Add(n);
            guiPress = at;
            return n;
        }

        static Vector2 ToUnity(Vector2 topLeft) { return new Vector2(topLeft.x, Screen.height - topLeft.y); }

        static void Publish()
        {
            fingers.Sort((a, b) => a.id.CompareTo(b.id));
            current = new Touch[fingers.Count];
            Finger pointer = null;
            bool anyDown = false;
            for (int i = 0; i < fingers.Count; i++)
            {
                Finger f = fingers[i];
                current[i] = new Touch
                {
                    fingerId = f.id,
                    position = ToUnity(f.pos),
                    deltaPosition = new Vector2(f.pos.x - f.prev.x, f.prev.y - f.pos.y),
                    deltaTime = f.phase == TouchPhase.Began ? 0f : Time.deltaTime,
                    phase = f.phase
                };
                if (pointer == null) pointer = f;
                if (f.phase != TouchPhase.Ended && f.phase != TouchPhase.Canceled) anyDown = true;
            }

            if (pointer != null)
            {
                Vector2 p = ToUnity(pointer.pos);
                mousePos = new Vector3(p.x, p.y, 0f);
                guiPointer = pointer.pos;
            }
            if (anyDown && !guiHeld) keysDown.Add(KeyCode.Mouse0);
            mouseUp = guiHeld && !anyDown;
            guiHeld = anyDown;
        }

        internal static void EndFrame() { DropFinished(); }

        static void DropFinished()
        {
            fingers.RemoveAll(f => f.phase == TouchPhase.Ended || f.phase == TouchPhase.Canceled);
        }

        internal static void ResetState()
        {
            HostInput.queue.Clear();
            fingers.Clear();
            current = new Touch[0];
            keysDown.Clear();
            busyFrames = 0;
            mousePos = Vector3.zero;
            guiClick = null;
            guiPress = null;
            guiHeld = false;
            mouseUp = false;
            guiPointer = Vector2.zero;
        }
    }
}
