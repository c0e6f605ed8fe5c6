// Stand-in for Unity's Shader (UnityEngine): a named shader; Find gives the same shader for the same name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> byName = new Dictionary<string, Shader>();

        public Shader() { }

        public static Shader Find(string name)
        {
            if (name == null) return null;
            if (!byName.TryGetValue(name, out var shader))
            {
                shader = new Shader();
                shader.name = name;
                byName[name] = shader;
            }
            return shader;
        }
    }
}
