// Stand-in for the Unity engine: UnityEngine.UI.Image, headless.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public float fillAmount = 1;
    }
}
