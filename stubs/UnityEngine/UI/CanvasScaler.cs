// Stand-in for the Unity engine: UnityEngine.UI.CanvasScaler (its settings only), headless.
namespace UnityEngine.UI
{
    public class CanvasScaler : Behaviour
    {
        public enum ScreenMatchMode
        {
            MatchWidthOrHeight
        }

        public ScreenMatchMode screenMatchMode;
        public float matchWidthOrHeight;
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}
