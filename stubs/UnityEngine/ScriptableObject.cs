// Stand-in for the Unity engine: UnityEngine.ScriptableObject, headless.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
