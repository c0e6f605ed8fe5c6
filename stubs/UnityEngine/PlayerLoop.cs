// Stand-in for Unity's player loop (UnityEngine): runs frames, messages, coroutines, invokes, destroys and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static readonly List<string> Log = new List<string>();
        public static bool EchoLog;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<KeyValuePair<string, bool>> loads = new List<KeyValuePair<string, bool>>();
        // > 0 while the engine runs game code (a frame, a level's activation); at 0 (host or test code building
        // objects) Awake/OnEnable wait for the next frame or the end of the level load, as in a scene built in the editor.
        internal static int running;
        static bool inFrame, pendingActivation;

        sealed class InvokeTimer { public MonoBehaviour owner; public string method; public double at; public float repeat; }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }

        public static void RunSeconds(float s)
        {
            int n = Math.Max(1, (int)Math.Ceiling(s / Time.FrameStep - 1e-4));
            RunFrames(n);
        }

        public static void RunFrame()
        {
            running++;
            inFrame = true;
            try
            {
                Time.Advance();
                Input.BeginFrame();
                if (pendingActivation) ActivateAll();
                RunStarts();
                // FixedUpdate, the physics step and the WaitForFixedUpdate resumes run exactly
                // once per frame here. Unity runs that group as many times per frame as whole
                // fixed time steps have passed, which can be none or several.
                CallAll(MessageSet.Fixed);
                Safe(Physics.Step);
                ResumeCoroutines(Coroutine.Wait.Fixed);
                CallAll(MessageSet.Update);
                ResumeCoroutines(Coroutine.Wait.Frame);
                RunInvokes();
                foreach (Component c in components.ToArray())
                    if (!c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) Safe(c.EngineUpdate);
                CallAll(MessageSet.Late);
                GUI.BeginFrame();
                // OnGUI runs once per frame here. Unity calls it at least twice per frame, for the
                // layout and repaint events, and once more for each input event.
                CallAll(MessageSet.Gui);
                GUI.EndFrame();
                ResumeCoroutines(Coroutine.Wait.EndOfFrame);
                ProcessDestroys();
                while (loads.Count > 0)
                {
                    KeyValuePair<string, bool> l = loads[0];
                    loads.RemoveAt(0);
                    LoadLevelNow(l.Key, l.Value);
                }
                Input.EndFrame();
            }
            finally
            {
                inFrame = false;
                running--;
            }
        }

        public static void Reset()
        {
            running++;
            try
            {
                foreach (GameObject go in objects.ToArray())
                    if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            }
            finally { running--; }
            foreach (GameObject go in objects) go.destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); loads.Clear();
            pendingActivation = false;
            Resources.ResetState();
            Input.ResetState(); GUI.ResetState(); Screen.ResetState(); Physics.ResetState(); Social.ResetState();
            Time.ResetState(); Application.ResetState(); Random.ResetState();
            RenderSettings.ResetState(); QualitySettings.ResetState(); LightmapSettings.ResetState(); AudioListener.volume = 1f;
            Log.Clear();
        }

        static void Safe(Action engineStep)
        {
            try { engineStep(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Write(string line)
        {
            Log.Add(line);
            if (EchoLog) Console.WriteLine(line);
        }

        // ---- lifecycle ----

        internal static void RegisterObject(GameObject go) { objects.Add(go); }
        internal static void RegisterComponent(Component c) { components.Add(c); }

        static void ActivateAll()
        {
            pendingActivation = false;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy) ActivateComponents(go);
        }

        internal static void Activate(GameObject root)
        {
            if (running == 0) { pendingActivation = true; return; }
            if (root.destroyed || !root.activeInHierarchy) return;
            ActivateComponents(root);
            foreach (Transform t in root.transform.children.ToArray()) Activate(t.gameObject);
        }

        static void ActivateComponents(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) ActivateComponent(c);
        }

        internal static void ActivateComponent(Component c)
        {
            if (running == 0) { pendingActivation = true; return; }
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour) Call(c, MessagesOf(c).Awake, null);
            }
            if (c is Behaviour b && b.enabled && !b.enabledCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enabledCalled = true;
                if (b is MonoBehaviour) Call(b, MessagesOf(b).OnEnable, null);
            }
        }

        internal static void Deactivate(GameObject root)
        {
            foreach (Component c in root.components.ToArray())
            {
                if (c is Behaviour b) Disable(b);
                if (c is MonoBehaviour mb) StopCoroutines(mb, null);
            }
            foreach (Transform t in root.transform.children.ToArray()) Deactivate(t.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.enabledCalled) ActivateComponent(b);
            else if (!b.enabled) Disable(b);
        }

        // OnDisable for a behaviour whose OnEnable ran.
        static void Disable(Behaviour b)
        {
            if (!b.enabledCalled) return;
            b.enabledCalled = false;
            if (b is MonoBehaviour) Call(b, MessagesOf(b).OnDisable, null);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                bool any = false;
                foreach (Component c in components.ToArray())
                {
                    if (!(c is MonoBehaviour b) || b.started || !b.awoken || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                    b.started = true;
                    any = true;
                    Call(b, MessagesOf(b).Start, null);
                }
                if (!any) break;
            }
        }

        static void CallAll(int which)
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour b) || !b.started || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                MethodInfo m = MessagesOf(b).Get(which);
                if (m == null) continue;
                if (which == MessageSet.Gui) GUI.BeginOnGUI();
                Call(b, m, null);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object o, float delay)
        {
            destroys.Add(new KeyValuePair<Object, double>(o, Time.timeD + Math.Max(0f, delay)));
        }

        static void ProcessDestroys()
        {
            for (int pass = 0; pass < 16 && destroys.Count > 0; pass++)
            {
                List<Object> due = new List<Object>();
                for (int i = destroys.Count - 1; i >= 0; i--)
                    if (destroys[i].Value <= Time.timeD + 1e-6) { due.Insert(0, destroys[i].Key); destroys.RemoveAt(i); }
                if (due.Count == 0) break;
                foreach (Object o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (c is Behaviour b) Disable(b);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (c.awoken && c is MonoBehaviour) Call(c, MessagesOf(c).OnDestroy, null);
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) Forget(mb); }
                }
                Transform p = go.transform.parent;
                if (p != null) p.children.Remove(go.transform);
                objects.RemoveAll(x => x.destroyed);
                components.RemoveAll(x => x.destroyed);
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
                if (c is Behaviour b) Disable(b);
                if (c.awoken && c is MonoBehaviour) Call(c, MessagesOf(c).OnDestroy, null);
                c.destroyed = true;
                if (c is MonoBehaviour mb) Forget(mb);
                c.gameObject.components.Remove(c);
                components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform t in go.transform.children) Collect(t.gameObject, into);
        }

        static void Forget(MonoBehaviour mb)
        {
            StopCoroutines(mb, null);
            invokes.RemoveAll(i => i.owner == (object)mb);
        }

        // ---- levels ----

        internal static void RequestLoad(string name, bool additive)
        {
            if (inFrame) loads.Add(new KeyValuePair<string, bool>(name, additive));
            else LoadLevelNow(name, additive);
        }

        static void LoadLevelNow(string name, bool additive)
        {
            running++;
            try
            {
                if (!additive)
                {
                    foreach (GameObject go in objects.ToArray())
                        if (!go.destroyed && !go.isAsset && !go.keepOnLoad && go.transform.parent == null) DestroyNow(go);
                    Application.SetLoaded(name);
                }
                Action builder = Application.SceneBuilder(name);
                if (builder != null)
                {
                    int saved = running;
                    running = 0;
                    try { builder(); }
                    catch (Exception e) { Debug.LogException(e); }
                    finally { running = saved; }
                }
                ActivateAll();
                if (!additive)
                {
                    object[] arg = { Application.loadedLevel };
                    foreach (Component c in components.ToArray())
                        if (c is MonoBehaviour b && !b.destroyed && b.gameObject.activeInHierarchy)
                        {
                            MethodInfo m = FindMethod(b.GetType(), "OnLevelWasLoaded", true);
                            if (m != null) Call(b, m, m.GetParameters().Length == 1 ? arg : null);
                        }
                }
            }
            finally { running--; }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) { Debug.LogError("Coroutine couldn't be started: the routine is null."); return null; }
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, method = method };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines)
                if (!co.done && co.owner == (object)owner && (match == null || match(co))) co.done = true;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { co.done = true; Debug.LogException(e); return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                object y = top.Current;
                co.frame = Time.frameCount;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is Coroutine other)
                {
                    if (other.done) continue;
                    co.wait = Coroutine.Wait.Other; co.other = other; return;
                }
                if (y is WaitForSeconds w) { co.wait = Coroutine.Wait.Seconds; co.until = Time.timeD + w.seconds; return; }
                if (y is WaitForEndOfFrame) { co.wait = Coroutine.Wait.EndOfFrame; return; }
                if (y is WaitForFixedUpdate) { co.wait = Coroutine.Wait.Fixed; return; }
                co.wait = Coroutine.Wait.Frame;
                return;
            }
        }

        static void ResumeCoroutines(Coroutine.Wait phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                bool go;
                if (phase == Coroutine.Wait.Frame)
                    go = co.frame < Time.frameCount && (co.wait == Coroutine.Wait.Frame
                        || (co.wait == Coroutine.Wait.Seconds && Time.timeD + 1e-5 >= co.until)
                        || (co.wait == Coroutine.Wait.Other && co.other.done));
                else go = co.wait == phase;
                if (go) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeTimer { owner = owner, method = method, at = Time.timeD + Math.Max(0f, time), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeTimer t in invokes.ToArray())
            {
                if (!invokes.Contains(t)) continue;
                if (t.owner.destroyed) { invokes.Remove(t); continue; }
                if (t.at > Time.timeD + 1e-6 || !t.owner.gameObject.activeInHierarchy) continue;
                if (t.repeat > 0f) t.at += t.repeat; else invokes.Remove(t);
                MethodInfo m = FindMethod(t.owner.GetType(), t.method, false);
                if (m == null) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                else Call(t.owner, m, null);
            }
        }

        // ---- messages ----

        internal static class MessageSet { public const int Fixed = 0, Update = 1, Late = 2, Gui = 3; }

        internal sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, OnDisable, OnDestroy, FixedUpdate, Update, LateUpdate, OnGUI;
            public MethodInfo Get(int which)
            {
                switch (which)
                {
                    case MessageSet.Fixed: return FixedUpdate;
                    case MessageSet.Update: return Update;
                    case MessageSet.Late: return LateUpdate;
                    default: return OnGUI;
                }
            }
        }

        static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        static Messages MessagesOf(Component c)
        {
            Type t = c.GetType();
            if (!messageCache.TryGetValue(t, out Messages m))
            {
                m = new Messages
                {
                    Awake = FindMethod(t, "Awake", false), OnEnable = FindMethod(t, "OnEnable", false),
                    Start = FindMethod(t, "Start", false), OnDisable = FindMethod(t, "OnDisable", false),
                    OnDestroy = FindMethod(t, "OnDestroy", false), FixedUpdate = FindMethod(t, "FixedUpdate", false),
                    Update = FindMethod(t, "Update", false), LateUpdate = FindMethod(t, "LateUpdate", false),
                    OnGUI = FindMethod(t, "OnGUI", false)
                };
                messageCache[t] = m;
            }
            return m;
        }

        // Instance methods with that name and 0 or 1 parameters, the most derived class first.
        internal static MethodInfo[] FindMethods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
            found = list.ToArray();
            methodCache[(type, name)] = found;
            return found;
        }

        static MethodInfo FindMethod(Type type, string name, bool allowOneArg)
        {
            MethodInfo[] ms = FindMethods(type, name);
            foreach (MethodInfo m in ms)
                if (m.GetParameters().Length == 0) return m;
            return allowOneArg && ms.Length > 0 ? ms[0] : null;
        }

        // Calls a message; an IEnumerator result runs as a coroutine of the target; exceptions are logged.
        internal static void Call(Component target, MethodInfo m, object[] args)
        {
            if (m == null) return;
            object result;
            try { result = m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return; }
            // Any message that returns an IEnumerator runs as a coroutine here, Awake and Update
            // included. Unity accepts coroutines for Start and for the collision and trigger
            // messages, but rejects a coroutine Awake, Update, LateUpdate or FixedUpdate.
            if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, m.Name);
        }

        // SendMessage to one component: true when it has a method of that name. A null value counts as no argument.
        internal static bool InvokeMessage(Component target, string name, object arg)
        {
            MethodInfo[] ms = FindMethods(target.GetType(), name);
            if (ms.Length == 0) return false;
            MethodInfo pick = null;
            if (arg != null)
                foreach (MethodInfo m in ms)
                    if (m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) { pick = m; break; }
            if (pick == null)
                foreach (MethodInfo m in ms)
                    if (m.GetParameters().Length == 0) { pick = m; break; }
            if (pick == null) pick = ms[0];
            object[] args = null;
            if (pick.GetParameters().Length == 1)
            {
                Type pt = pick.GetParameters()[0].ParameterType;
                object value = arg;
                if (value == null ? pt.IsValueType : !pt.IsInstanceOfType(value))
                {
                    try { value = value == null ? null : Convert.ChangeType(value, pt); }
                    catch (Exception) { value = null; }
                    if (value == null)
                    {
                        Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + "\nCalling function " + name
                            + (arg == null ? " with no parameters but the function requires 1." : " with a " + arg.GetType().Name + " but the function requires a " + pt.Name + "."));
                        return true;
                    }
                }
                args = new[] { value };
            }
            Call(target, pick, args);
            return true;
        }
    }
}
