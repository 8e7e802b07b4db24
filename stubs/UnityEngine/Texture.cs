// Stand-in for the Unity engine: UnityEngine.Texture (nothing is drawn), headless.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
