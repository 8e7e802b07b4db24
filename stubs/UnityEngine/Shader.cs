// Stand-in for the Unity engine: UnityEngine.Shader (a name only), headless.
namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private Shader()
        {
        }

        public static Shader Find(string name) => new Shader { name = name };
    }
}
