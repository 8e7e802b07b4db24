// Stand-in for the Unity engine: UnityEngine.Texture2D (a blank placeholder), headless.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }
}
