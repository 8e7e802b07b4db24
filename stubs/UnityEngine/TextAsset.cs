// Stand-in for the Unity engine: UnityEngine.TextAsset, headless.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        /// <summary>Not a Unity API: how Resources makes one from a file's bytes.</summary>
        public TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public byte[] bytes { get; }
    }
}
