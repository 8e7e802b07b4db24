// Stand-in for the Unity engine: UnityEngine.KeyCode, headless.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }
}
