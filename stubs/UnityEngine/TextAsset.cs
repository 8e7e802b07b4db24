// Stand-in for the Unity engine: UnityEngine.TextAsset, headless.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        /// <summary>Not a Unity API: the host's way to make one from a file's bytes.</summary>
        public TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public byte[] bytes { get; }

        public string text => Encoding.UTF8.GetString(bytes);
    }
}
