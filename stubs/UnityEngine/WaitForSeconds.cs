// Stand-in for the Unity engine: UnityEngine.WaitForSeconds (scaled time), headless.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
