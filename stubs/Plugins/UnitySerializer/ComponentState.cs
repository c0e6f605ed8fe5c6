// Stand-in for Unity Serializer's object-tree serializer (Unity Serializer): reads and writes the serializable fields of the
// MonoBehaviours in GameObject trees as JSON, matching objects by hierarchy path and components by type and order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// Saves and restores the serializable fields of MonoBehaviours in GameObject trees as JSON.
/// SaveTree walks a tree depth-first and adds one entry per object that has components with
/// supported fields; the entry holds the object's path as names plus ranks among same-named
/// siblings, and each component's fields keyed by type name and occurrence index. Load resolves
/// each entry back to a live object with Find, picks the component by the same type and index, and
/// writes the fields back through Read. Supported decides which field types take part on both
/// sides. Rank among roots follows the order of the roots list, so save and load need same-named
/// roots listed in the same order.
/// </summary>
internal static class ComponentState
{
    /// <summary>
    /// Nesting limit for arrays, lists and custom types; primitives, enums, strings, TimeSpan and
    /// DateTime are accepted before this check, so they pass at any depth.
    /// </summary>
    const int MaxDepth = 7;
    /// <summary>
    /// DeclaredOnly makes each GetFields call return only that class's own fields, so
    /// SerializedFields can reach private fields of base classes by walking BaseType itself.
    /// </summary>
    const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    // ---- scene walking ----

    internal static List<GameObject> SceneRoots()
    {
        List<GameObject> roots = new List<GameObject>();
        // Unity returns only active objects here, so a root whose whole tree is inactive is not
        // listed.
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            GameObject root = go.transform.root.gameObject;
            if (!roots.Contains(root)) roots.Add(root);
        }
        return roots;
    }

    static List<GameObject> Children(Transform parent)
    {
        List<GameObject> children = new List<GameObject>();
        for (int i = 0; i < parent.childCount; i++) children.Add(parent.GetChild(i).gameObject);
        return children;
    }

    /// <summary>
    /// Counts same-named siblings that come before go: for siblings [A, B, A, A] the last A gets
    /// rank 2.
    /// </summary>
    static int Rank(GameObject go, List<GameObject> siblings)
    {
        int rank = 0;
        foreach (GameObject s in siblings)
        {
            if (s == go) return rank;
            if (s.name == go.name) rank++;
        }
        return rank;
    }

    static JsonObject PathOf(GameObject go, List<GameObject> roots)
    {
        List<GameObject> chain = new List<GameObject>();
        // Inserting at the front orders the chain from root down to go.
        for (Transform t = go.transform; t != null; t = t.parent) chain.Insert(0, t.gameObject);
        JsonArray names = new JsonArray(), ranks = new JsonArray();
        foreach (GameObject g in chain)
        {
            names.Add(g.name);
            ranks.Add(Rank(g, g.transform.parent == null ? roots : Children(g.transform.parent)));
        }
        return new JsonObject { ["path"] = names, ["rank"] = ranks };
    }

    internal static GameObject Find(JsonObject entry, List<GameObject> roots)
    {
        JsonArray names = entry["path"] as JsonArray, ranks = entry["rank"] as JsonArray;
        if (names == null || ranks == null || names.Count == 0) return null;
        List<GameObject> candidates = roots;
        GameObject found = null;
        for (int i = 0; i < names.Count; i++)
        {
            string name = (string)names[i];
            int rank = (int)ranks[i];
            found = null;
            foreach (GameObject c in candidates)
                if (c.name == name && rank-- == 0) { found = c; break; }
            // A missing level drops the entry, so renaming or removing any ancestor loses every
            // saved value beneath it.
            if (found == null) return null;
            candidates = Children(found.transform);
        }
        return found;
    }

    // ---- save ----

    internal static JsonArray SaveTree(GameObject root, List<GameObject> roots, JsonArray into)
    {
        JsonArray components = new JsonArray();
        // Counts components per type, so two components of the same type get index 0 and 1; the
        // count also rises for components skipped below, keeping it in step with how Load counts
        // every live component of that type.
        Dictionary<Type, int> seen = new Dictionary<Type, int>();
        foreach (MonoBehaviour mb in root.GetComponents<MonoBehaviour>())
        {
            // A component whose script is missing comes back null.
            if (mb == null) continue;
            Type type = mb.GetType();
            seen.TryGetValue(type, out int index);
            seen[type] = index + 1;
            JsonObject fields = new JsonObject();
            foreach (FieldInfo f in SerializedFields(type))
            {
                if (!Supported(f.FieldType, 0)) continue;
                fields[f.Name] = Write(f.GetValue(mb), f.FieldType, 0);
            }
            if (fields.Count > 0)
                components.Add(new JsonObject { ["type"] = type.FullName, ["index"] = index, ["fields"] = fields });
        }
        // Objects with nothing to save get no entry, but their children are still walked below.
        if (components.Count > 0)
        {
            JsonObject entry = PathOf(root, roots);
            entry["components"] = components;
            into.Add(entry);
        }
        for (int i = 0; i < root.transform.childCount; i++) SaveTree(root.transform.GetChild(i).gameObject, roots, into);
        return into;
    }

    // ---- load ----

    // Writes the saved values into the matching live components; returns how many saved objects were found.
    internal static int Load(JsonArray objects, List<GameObject> roots)
    {
        int found = 0;
        foreach (JsonNode node in objects)
        {
            JsonObject entry = node as JsonObject;
            if (entry == null) continue;
            GameObject go = Find(entry, roots);
            if (go == null) continue;
            found++;
            MonoBehaviour[] live = go.GetComponents<MonoBehaviour>();
            foreach (JsonNode c in (JsonArray)entry["components"])
            {
                string typeName = (string)c["type"];
                int index = (int)c["index"];
                MonoBehaviour target = null;
                foreach (MonoBehaviour mb in live)
                    if (mb != null && mb.GetType().FullName == typeName && index-- == 0) { target = mb; break; }
                if (target == null) continue;
                JsonObject fields = (JsonObject)c["fields"];
                foreach (FieldInfo f in SerializedFields(target.GetType()))
                {
                    // Fields absent from the JSON keep their current value.
                    if (!fields.ContainsKey(f.Name) || !Supported(f.FieldType, 0)) continue;
                    // The current value goes in as existing, so nested objects and list elements
                    // are updated in place rather than replaced.
                    try { f.SetValue(target, Read(fields[f.Name], f.FieldType, f.GetValue(target), 0)); }
                    catch (Exception e) when (e is FormatException || e is InvalidOperationException || e is OverflowException || e is ArgumentException)
                    {
                        Debug.LogWarning("LevelSerializer: could not restore " + typeName + "." + f.Name + ": " + e.Message);
                    }
                }
            }
        }
        return found;
    }

    // ---- which fields and types ----

    static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        HashSet<string> names = new HashSet<string>();
        // Stops at MonoBehaviour, so fields of MonoBehaviour and the Unity classes above it are
        // never saved.
        for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(InstanceFields))
            {
                // Readonly fields and fields marked NonSerialized are skipped.
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                // The first name seen wins, so a derived field hides a base field of the same
                // name.
                if (names.Add(f.Name)) yield return f;
            }
    }

    static IEnumerable<FieldInfo> ValueFields(Type type)
    {
        // Unity structs such as vectors give all instance fields, private ones included; other
        // types follow the SerializedFields rules.
        return IsEngineStruct(type) ? type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : SerializedFields(type);
    }

    static bool IsEngineStruct(Type t)
    {
        return t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Namespace == "UnityEngine";
    }

    static bool IsList(Type t)
    {
        return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
    }

    static bool Supported(Type t, int depth)
    {
        // IntPtr and UIntPtr count as primitive, so they must be turned away before the primitive
        // check.
        if (t == typeof(IntPtr) || t == typeof(UIntPtr)) return false;
        if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(TimeSpan) || t == typeof(DateTime)) return true;
        if (depth > MaxDepth) return false;
        // Only one-dimensional arrays; a jagged array passes if its element type does, at one more
        // level of depth.
        if (t.IsArray) return t.GetArrayRank() == 1 && Supported(t.GetElementType(), depth + 1);
        if (IsList(t)) return Supported(t.GetGenericArguments()[0], depth + 1);
        if (IsEngineStruct(t)) return true;
        // References to Unity objects and delegates are never saved.
        if (typeof(UnityEngine.Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
        if (t.IsAbstract || t.IsInterface || t.IsGenericTypeDefinition || t.IsPointer) return false;
        // Other types need Serializable and a namespace not starting with System; a type in the
        // global namespace has a null namespace, which the comparison with true lets through.
        return t.IsDefined(typeof(SerializableAttribute), false) && t.Namespace?.StartsWith("System") != true;
    }

    // ---- values <-> JSON ----

    static JsonNode Write(object value, Type t, int depth)
    {
        // A null value becomes JSON null, which Read turns back into default or null.
        if (value == null) return null;
        if (t == typeof(bool)) return JsonValue.Create((bool)value);
        if (t == typeof(string)) return JsonValue.Create((string)value);
        if (t == typeof(char)) return JsonValue.Create(value.ToString());
        if (t.IsEnum) return JsonValue.Create(value.ToString());
        if (t == typeof(TimeSpan)) return JsonValue.Create(((TimeSpan)value).ToString("c", CultureInfo.InvariantCulture));
        if (t == typeof(DateTime)) return JsonValue.Create(((DateTime)value).ToString("o", CultureInfo.InvariantCulture));
        if (t == typeof(float))
        {
            float f = (float)value;
            // JSON numbers cannot hold NaN or infinity, so those are written as strings, which
            // Read parses back through the primitive branch.
            return float.IsFinite(f) ? JsonValue.Create(f) : JsonValue.Create(f.ToString(CultureInfo.InvariantCulture));
        }
        if (t == typeof(double))
        {
            double d = (double)value;
            return double.IsFinite(d) ? JsonValue.Create(d) : JsonValue.Create(d.ToString(CultureInfo.InvariantCulture));
        }
        // Other primitives are written as invariant text and parsed into a JSON number, so a long
        // 12 becomes 12.
        if (t.IsPrimitive) return JsonNode.Parse(Convert.ToString(value, CultureInfo.InvariantCulture));
        if (t.IsArray || IsList(t))
        {
            Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            JsonArray array = new JsonArray();
            foreach (object item in (IEnumerable)value) array.Add(Write(item, element, depth + 1));
            return array;
        }
        // Structs and custom classes become objects; fields past MaxDepth or of unsupported types
        // are left out.
        JsonObject obj = new JsonObject();
        foreach (FieldInfo f in ValueFields(t))
            if (Supported(f.FieldType, depth + 1)) obj[f.Name] = Write(f.GetValue(value), f.FieldType, depth + 1);
        return obj;
    }

    static string Text(JsonNode node)
    {
        JsonValueKind kind = node.GetValueKind();
        // String nodes are unwrapped, anything else keeps its raw JSON text: 1.5 gives "1.5" and
        // true gives "true", so the parsers below accept both forms.
        return kind == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
    }

    static object Read(JsonNode node, Type t, object existing, int depth)
    {
        // A JSON null gives the type's default: zeroed for value types, null otherwise.
        if (node == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
        if (t == typeof(string)) return Text(node);
        if (t == typeof(bool)) return bool.Parse(Text(node));
        if (t.IsEnum) return Enum.Parse(t, Text(node));
        if (t == typeof(char)) return Text(node)[0];
        if (t == typeof(TimeSpan)) return TimeSpan.ParseExact(Text(node), "c", CultureInfo.InvariantCulture);
        // RoundtripKind keeps the DateTime kind written by the "o" format.
        if (t == typeof(DateTime)) return DateTime.Parse(Text(node), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        if (t.IsPrimitive) return Convert.ChangeType(Text(node), t, CultureInfo.InvariantCulture);
        if (t.IsArray || IsList(t))
        {
            JsonArray items = node.AsArray();
            Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            IList old = existing as IList;
            // Arrays are sized to the saved element count; lists start empty and grow.
            IList result = t.IsArray ? System.Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(t);
            for (int i = 0; i < items.Count; i++)
            {
                // Old elements are matched by position, so element i reuses the existing element i
                // when there is one.
                object value = Read(items[i], element, old != null && i < old.Count ? old[i] : null, depth + 1);
                if (t.IsArray) result[i] = value; else result.Add(value);
            }
            return result;
        }
        JsonObject obj = node.AsObject();
        // For a struct the target is a boxed copy; SetValue changes that box, which is returned
        // for the caller to store.
        object target = existing ?? (t.IsValueType ? Activator.CreateInstance(t) : New(t));
        foreach (FieldInfo f in ValueFields(t))
            if (obj.ContainsKey(f.Name) && Supported(f.FieldType, depth + 1))
                f.SetValue(target, Read(obj[f.Name], f.FieldType, f.GetValue(target), depth + 1));
        return target;
    }

    static object New(Type t)
    {
        ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        // Without a parameterless constructor the object is made uninitialized, so no constructor
        // or field initializer runs.
        return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
    }
}
