// Stand-in for the Unity engine: UnityEngine.Renderer (nothing is drawn), headless.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material _material;

        public Material material
        {
            get => _material ??= new Material(Shader.Find("Standard"));
            set => _material = value;
        }
    }
}
