// Stand-in for Unity's Resources (UnityEngine): blank placeholder assets named after the asked path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        // Untyped loads: the game casts with `as`, so the kind of asset is read from the path (sounds, textures, else prefabs).
        public static Object Load(string path)
        {
            string p = path.ToLowerInvariant();
            if (p.StartsWith("audio/") || p.Contains("/audio/")) return Load(path, typeof(AudioClip));
            if (p.Contains("texture") || p.Contains("icon") || p.Contains("lightmap")) return Load(path, typeof(Texture2D));
            return Load(path, typeof(GameObject));
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>
        /// Every path yields a new blank asset, cached per type and path, unlike Unity, which
        /// returns null when nothing is found.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance;
            if (type == typeof(Texture)) type = typeof(Texture2D);
            string key = type.FullName + ":" + path;
            if (cache.TryGetValue(key, out Object found) && found) return found;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object asset;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name);
                go.isAsset = true;
                asset = type == typeof(GameObject) ? go : go.GetComponent(type) ?? go.AddComponent(type);
            }
            else
            {
                asset = (Object)Activator.CreateInstance(type);
                asset.name = name;
            }
            cache[key] = asset;
            return asset;
        }

        /// <summary>
        /// Always empty, unlike Unity, which returns the assets under the path.
        /// </summary>
        public static Object[] LoadAll(string path) { return new Object[0]; }

        public static void UnloadUnusedAssets() { }

        internal static void ResetState() { cache.Clear(); }
    }
}
