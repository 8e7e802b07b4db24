// Stand-in for the Unity engine: UnityEngine.UI.Graphic (nothing is drawn), headless.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform => (RectTransform)transform;
    }
}
