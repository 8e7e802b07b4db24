// Stand-in for the Unity engine: UnityEngine.UI.Text, headless.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text;
        public int fontSize = 14;
    }
}
