// Stand-in for Unity's Renderer, MeshRenderer and SkinnedMeshRenderer (UnityEngine): enabled flag and materials.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool enabledValue = true;
        // Never changed in place: a memberwise-cloned renderer may share the array with its source.
        private Material[] slots = new Material[] { Material.Default };

        public Renderer() { }

        public bool enabled
        {
            get => enabledValue;
            set => enabledValue = value;
        }

        public Material sharedMaterial
        {
            get => slots.Length > 0 ? slots[0] : null;
            set
            {
                var copy = (Material[])slots.Clone();
                if (copy.Length == 0) copy = new Material[1];
                copy[0] = value;
                slots = copy;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])slots.Clone();
            set => slots = value == null ? new Material[0] : (Material[])value.Clone();
        }

        // Like Unity, the first access gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (slots.Length == 0 || slots[0] == null) return null;
                if (slots[0].instanceOwner != this) MakeInstances(true);
                return slots[0];
            }
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                MakeInstances(false);
                return (Material[])slots.Clone();
            }
            set => sharedMaterials = value;
        }

        private void MakeInstances(bool firstOnly)
        {
            var copy = (Material[])slots.Clone();
            int count = firstOnly ? Mathf.Min(1, copy.Length) : copy.Length;
            bool changed = false;
            for (int i = 0; i < count; i++)
            {
                var m = copy[i];
                if (m == null || m.instanceOwner == this) continue;
                var instance = new Material(m);
                instance.name = m.name.EndsWith(" (Instance)") ? m.name : m.name + " (Instance)";
                instance.instanceOwner = this;
                copy[i] = instance;
                changed = true;
            }
            if (changed) slots = copy;
        }
    }

    public class MeshRenderer : Renderer
    {
        public MeshRenderer() { }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public SkinnedMeshRenderer() { }
    }
}
