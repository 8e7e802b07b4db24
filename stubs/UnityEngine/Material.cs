// Stand-in for the Unity engine: UnityEngine.Material (its texture and colours kept), headless.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        public Material(Shader shader)
        {
        }

        public Texture mainTexture { get; set; }

        public void SetColor(string name, Color color) => _colors[name] = color;

        public Color GetColor(string name) => _colors.TryGetValue(name, out var color) ? color : default;
    }
}
