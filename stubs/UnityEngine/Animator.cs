// Stand-in for Unity's Animator (UnityEngine): holds parameters and the state asked for on each layer; no state machine runs.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private struct LayerState
        {
            internal int fullPathHash;
            internal int shortNameHash;
        }

        // Per-animator tables; a copy of the component gets its own.
        private sealed class Data
        {
            internal Dictionary<int, float> floats = new Dictionary<int, float>();
            internal Dictionary<int, int> ints = new Dictionary<int, int>();
            internal Dictionary<int, bool> bools = new Dictionary<int, bool>();
            internal Dictionary<int, LayerState> layers = new Dictionary<int, LayerState>();

            internal Data Copy() => new Data
            {
                floats = new Dictionary<int, float>(floats),
                ints = new Dictionary<int, int>(ints),
                bools = new Dictionary<int, bool>(bools),
                layers = new Dictionary<int, LayerState>(layers)
            };
        }

        private Data data;

        public Animator() { data = new Data(); }

        internal override Object ShallowClone()
        {
            Animator copy = (Animator)base.ShallowClone();
            copy.data = data.Copy();
            return copy;
        }

        public bool applyRootMotion { get; set; }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? string.Empty))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)(crc ^ 0xFFFFFFFFu));
        }

        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public void SetFloat(int id, float value) => data.floats[id] = value;

        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(id);
            float t = dampTime <= 0f ? 1f : Mathf.Clamp01(deltaTime / (dampTime + deltaTime));
            data.floats[id] = current + (value - current) * t;
        }

        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => data.floats.TryGetValue(id, out var v) ? v : 0f;

        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => data.bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => data.bools.TryGetValue(id, out var v) && v;

        public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
        public void SetInteger(int id, int value) => data.ints[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => data.ints.TryGetValue(id, out var v) ? v : 0;

        // A trigger stays set until ResetTrigger, since no transition consumes it here.
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id) => data.bools[id] = true;
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => data.bools[id] = false;

        /// <summary>
        /// The state is entered at once and transitionDuration and normalizedTime are ignored,
        /// whereas Unity's Animator blends into it over the given duration.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration, int layer = -1,
            float normalizedTime = float.NegativeInfinity) =>
            EnterState(stateName, layer);

        private void EnterState(string stateName, int layer)
        {
            if (layer < 0) layer = 0;
            string path = stateName ?? string.Empty;
            string shortName = path;
            int dot = path.LastIndexOf('.');
            if (dot >= 0) shortName = path.Substring(dot + 1);
            else path = (layer == 0 ? "Base Layer" : "Layer " + layer) + "." + path;
            data.layers[layer] = new LayerState
            {
                fullPathHash = StringToHash(path),
                shortNameHash = StringToHash(shortName)
            };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            data.layers.TryGetValue(layerIndex, out var s);
            return new AnimatorStateInfo(s.fullPathHash, s.shortNameHash);
        }

        // Finds a descendant named after the bone ("Hips", "mixamorig:Hips", "Bip01 Hips"); else this transform.
        public Transform GetBoneTransform(HumanBodyBones humanBoneId)
        {
            var found = FindBone(transform, humanBoneId.ToString());
            // Unity returns null when the bone is not mapped on a humanoid avatar, while this stub
            // matches child names and falls back to its own transform.
            return found != null ? found : transform;
        }

        private static Transform FindBone(Transform parent, string bone)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                var child = parent.GetChild(i);
                string n = child.gameObject.name ?? string.Empty;
                if (string.Equals(n, bone, StringComparison.OrdinalIgnoreCase)
                    || n.EndsWith(":" + bone, StringComparison.OrdinalIgnoreCase)
                    || n.EndsWith(" " + bone, StringComparison.OrdinalIgnoreCase))
                    return child;
                var deeper = FindBone(child, bone);
                if (deeper != null) return deeper;
            }
            return null;
        }
    }
}
