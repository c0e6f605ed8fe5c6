// Stand-in for Unity's Material (UnityEngine): holds its shader and named colour/float/texture properties.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private sealed class Props
        {
            internal Material owner;
            internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
            internal Dictionary<string, float> floats = new Dictionary<string, float>();
            internal Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

            internal Props CopyFor(Material m)
            {
                return new Props
                {
                    owner = m,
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

        public Material()
        {
            props = new Props { owner = this };
            props.colors["_Color"] = Color.white;
        }

        public Material(Shader shader) : this()
        {
            shaderValue = shader;
            if (shader != null) name = shader.name;
        }

        public Material(Material source)
        {
            props = source.P.CopyFor(this);
            shaderValue = source.shaderValue;
            name = source.name;
        }

        // A memberwise copy of a material gets its own property tables on first use.
        private Props P
        {
            get
            {
                if (props.owner != this) props = props.CopyFor(this);
                return props;
            }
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
            get => P.textures.TryGetValue("_MainTex", out var t) ? t : null;
            set => P.textures["_MainTex"] = value;
        }

        public void SetColor(string propertyName, Color value) => P.colors[propertyName] = value;

        public Color GetColor(string propertyName) =>
            P.colors.TryGetValue(propertyName, out var c) ? c : new Color(0f, 0f, 0f, 0f);

        public void SetFloat(string propertyName, float value) => P.floats[propertyName] = value;

        public float GetFloat(string propertyName) =>
            P.floats.TryGetValue(propertyName, out var f) ? f : 0f;
    }
}
