// Stand-in for Unity's Shader and Material: names and values only, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        internal Shader()
        {
        }

        Shader(string name)
        {
            this.name = name;
        }

        // The same Shader object for the same name, as Unity does.
        public static Shader Find(string name)
        {
            if (name == null) return null;
            Shader shader;
            // Any name gives a shader here, made on its first request, unlike Unity, whose Find
            // gives null for a name with no shader.
            if (!shaders.TryGetValue(name, out shader))
            {
                shader = new Shader(name);
                shaders[name] = shader;
            }
            return shader;
        }

        public static void WarmupAllShaders()
        {
        }
    }

    public class Material : Object
    {
        internal Material()
        {
            color = Color.white;
            name = "";
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            color = Color.white;
            name = "";
        }

        public Shader shader { get; set; }
        public Color color { get; set; }
        public Texture mainTexture { get; set; }
    }
}
