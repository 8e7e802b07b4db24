// Stand-in for the Unity engine: UnityEngine.MeshRenderer, headless.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
