// Stand-in for Unity's Object (UnityEngine): names, destroyed-is-null equality, Instantiate, Destroy, Find*.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal string m_name = "";
        internal bool destroyed;

        public string name
        {
            get { return this is Component c && !ReferenceEquals(c.gameObject, null) ? c.gameObject.m_name : m_name; }
            set { if (this is Component c && !ReferenceEquals(c.gameObject, null)) c.gameObject.m_name = value; else m_name = value; }
        }

        public HideFlags hideFlags { get; set; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other == null ? destroyed : ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // A memberwise copy; engine types with per-instance tables override it to copy them.
        internal virtual Object ShallowClone() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            PlayerLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            PlayerLoop.running++;
            try { PlayerLoop.DestroyNow(obj); }
            finally { PlayerLoop.running--; }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            if (type == typeof(GameObject))
            {
                foreach (GameObject go in PlayerLoop.objects)
                    if (!go.destroyed && go.activeInHierarchy) found.Add(go);
            }
            else
                foreach (Component c in PlayerLoop.components)
                    if (!c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) found.Add(c);
            Object[] result = (Object[])Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
            for (int i = 0; i < found.Count; i++) result[i] = found[i];
            return result;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

        // ---- Instantiate: deep copy of a GameObject tree; fields pointing inside the tree are remapped ----

        public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, true, position, rotation);
        }

        static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                // A non-GameObject object gets only a memberwise copy here, so arrays, lists and
                // serializable objects in its fields stay shared with the original. Unity copies
                // the serialized fields of such an object by value.
                Object o = original.ShallowClone();
                o.m_name = original.name + "(Clone)";
                return o;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(go, null, map);
            copy.m_name = go.name + "(Clone)";
            copy.transform.localPosition = placed ? position : go.transform.position;
            copy.transform.localRotation = placed ? rotation : go.transform.rotation;
            foreach (object c in new List<object>(map.Values))
                if (c is Component comp && !(comp is Transform)) CopyFields(comp, map, 0);
            PlayerLoop.Activate(copy);
            return original is Component ? (Object)map[original] : copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.name, src.activeSelf, parent);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.hideFlags = src.hideFlags;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                // The clone starts as a memberwise copy, so private and non-serialized fields keep
                // the original's values as well. Unity copies only serialized fields and leaves
                // the other fields at their initial values.
                Component cc = (Component)c.ShallowClone();
                cc.gameObject = dst;
                cc.destroyed = false;
                cc.awoken = cc.enabledCalled = cc.started = false;
                dst.components.Add(cc);
                PlayerLoop.RegisterComponent(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, dst.transform, map);
            return dst;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] FieldsOf(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!IsPlain(f.FieldType)) list.Add(f);
            fields = list.ToArray();
            fieldCache[type] = fields;
            return fields;
        }

        // Types that can never hold a reference into the copied tree.
        static bool IsPlain(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || typeof(Delegate).IsAssignableFrom(t)
                || (t.IsValueType && (t.Assembly == typeof(Object).Assembly || t.Assembly == typeof(object).Assembly));
        }

        static void CopyFields(object target, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in FieldsOf(target.GetType()))
            {
                object v = f.GetValue(target);
                object nv = CopyValue(v, map, depth);
                if (!ReferenceEquals(v, nv) || (v != null && v.GetType().IsValueType)) f.SetValue(target, nv);
            }
        }

        // Unity copies serialized arrays, lists and [Serializable] classes by value (dictionaries and sets get their own copy
        // too, never shared with the original); engine objects inside the tree map to their copies.
        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (IsPlain(t)) return v;
            if (!t.IsValueType && map.TryGetValue(v, out object mapped)) return mapped;
            if (v is Object || depth > 8) return v;
            if (v is Array a)
            {
                Array na = (Array)a.Clone();
                map[v] = na;
                if (!IsPlain(t.GetElementType()))
                    for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(Dictionary<,>) || t.GetGenericTypeDefinition() == typeof(HashSet<>)))
            {
                Type[] args = t.GetGenericArguments();
                Type from = args.Length == 2 ? typeof(IDictionary<,>).MakeGenericType(args) : typeof(IEnumerable<>).MakeGenericType(args);
                object copy = t.GetConstructor(new[] { from }).Invoke(new[] { v });
                map[v] = copy;
                return copy;
            }
            if (t.IsValueType)
            {
                CopyFields(v, map, depth + 1);
                return v;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !t.FullName.StartsWith("System."))
            {
                object copy = memberwiseClone.Invoke(v, null);
                map[v] = copy;
                CopyFields(copy, map, depth + 1);
                return copy;
            }
            return v;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
    }
}
