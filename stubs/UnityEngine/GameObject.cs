// Stand-in for Unity's GameObject (UnityEngine): components, activation, tags, lookups and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, keepOnLoad;
        bool m_active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true, null) { }

        internal GameObject(string name, bool active, Transform parent)
        {
            m_name = name;
            m_active = active;
            transform = new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            PlayerLoop.RegisterObject(this);
            PlayerLoop.RegisterComponent(transform);
            if (parent != null) transform.Link(parent);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_active || destroyed) return false;
                Transform p = transform.parent;
                return p == null ? !isAsset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = activeInHierarchy;
            m_active = value;
            bool now = activeInHierarchy;
            if (!was && now) PlayerLoop.Activate(this);
            else if (was && !now) PlayerLoop.Deactivate(this);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        // ---- components ----

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            if (c is MonoBehaviour) FillSerializedCollections(c);
            c.gameObject = this;
            components.Add(c);
            PlayerLoop.RegisterComponent(c);
            if (activeInHierarchy) PlayerLoop.ActivateComponent(c);
            return c;
        }

        // The serializer never leaves a script's serialized arrays and lists null.
        static void FillSerializedCollections(Component c)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(c) != null) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    Type ft = f.FieldType;
                    if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                    if (!c.destroyed && t.Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>() { return ToArray<T>(Collect(typeof(T), 0, true)); }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> found = Collect(type, 1, includeInactive);
            return found.Count > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>() { return ToArray<T>(Collect(typeof(T), 1, false)); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return ToArray<T>(Collect(typeof(T), 1, includeInactive)); }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component GetComponentInParent(Type type)
        {
            List<Component> found = Collect(type, -1, false);
            return found.Count > 0 ? found[0] : null;
        }

        // direction 0: this object; 1: this and its children depth first; -1: this and its parents.
        List<Component> Collect(Type type, int direction, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            Collect(type, direction, includeInactive, found);
            return found;
        }

        void Collect(Type type, int direction, bool includeInactive, List<Component> found)
        {
            if (direction == 0 || includeInactive || activeInHierarchy)
                foreach (Component c in components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            if (direction > 0)
                foreach (Transform child in transform.children) child.gameObject.Collect(type, 1, includeInactive, found);
            else if (direction < 0 && transform.parent != null)
                transform.parent.gameObject.Collect(type, -1, includeInactive, found);
        }

        static T[] ToArray<T>(List<Component> list)
        {
            T[] a = new T[list.Count];
            for (int i = 0; i < a.Length; i++) a[i] = (T)(object)list[i];
            return a;
        }

        // ---- messages ----

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver) NoReceiver(methodName);
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent) received |= t.gameObject.Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver) NoReceiver(methodName);
        }

        bool Deliver(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) received |= PlayerLoop.InvokeMessage(c, methodName, value);
            return received;
        }

        static void NoReceiver(string methodName) { Debug.LogError("SendMessage " + methodName + " has no receiver!"); }

        // ---- lookups over the active objects of the scene ----

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in PlayerLoop.objects)
                    if (go.m_name == name && go.activeInHierarchy) return go;
                return null;
            }
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (go.m_name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.gameObject.m_name != parts[i]) break;
                }
                if (i < 0 && (!rooted || t.parent == null)) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag that was never defined just gives null in this stub, unlike Unity, which throws a
        /// UnityException.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in PlayerLoop.objects)
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// A tag that was never defined gives an empty array in this stub, unlike Unity, which
        /// throws a UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in PlayerLoop.objects)
                if (go.tag == tag && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }
    }
}
