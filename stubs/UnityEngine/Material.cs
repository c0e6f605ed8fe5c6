// Stand-in for Unity's Material (UnityEngine): holds its shader and named colour/float/texture properties.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private sealed class Props
        {
            internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
            internal Dictionary<string, float> floats = new Dictionary<string, float>();
            internal Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

            internal Props Copy()
            {
                return new Props
                {
                    colors = new Dictionary<string, Color>(colors),
                    floats = new Dictionary<string, float>(floats),
                    textures = new Dictionary<string, Texture>(textures)
                };
            }
        }

        private Props props;
        private Shader shaderValue;
        // Set when a renderer made this material as its own instance (renderer.material / materials).
        internal Renderer instanceOwner;

        private static Material defaultMaterial;

        /// <summary>
        /// Unity has no public parameterless Material constructor. This one gives a material with
        /// no shader and only _Color set, to white.
        /// </summary>
        public Material()
        {
            props = new Props();
            props.colors["_Color"] = Color.white;
        }

        public Material(Shader shader) : this()
        {
            shaderValue = shader;
            if (shader != null) name = shader.name;
        }

        public Material(Material source)
        {
            props = source.props.Copy();
            shaderValue = source.shaderValue;
            name = source.name;
        }

        internal override Object ShallowClone()
        {
            Material copy = (Material)base.ShallowClone();
            copy.props = props.Copy();
            return copy;
        }

        internal static Material Default
        {
            get
            {
                if (defaultMaterial == null)
                {
                    defaultMaterial = new Material(Shader.Find("Standard"));
                    defaultMaterial.name = "Default-Material";
                }
                return defaultMaterial;
            }
        }

        public Shader shader
        {
            get => shaderValue;
            set => shaderValue = value;
        }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public Texture mainTexture
        {
            get => props.textures.TryGetValue("_MainTex", out var t) ? t : null;
            set => props.textures["_MainTex"] = value;
        }

        public void SetColor(string propertyName, Color value) => props.colors[propertyName] = value;

        public Color GetColor(string propertyName) =>
            props.colors.TryGetValue(propertyName, out var c) ? c : new Color(0f, 0f, 0f, 0f);

        public void SetFloat(string propertyName, float value) => props.floats[propertyName] = value;

        public float GetFloat(string propertyName) =>
            props.floats.TryGetValue(propertyName, out var f) ? f : 0f;
    }
}
