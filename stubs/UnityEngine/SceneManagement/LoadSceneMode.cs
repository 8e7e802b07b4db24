// Stand-in for the Unity engine: UnityEngine.SceneManagement.LoadSceneMode, headless.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}
