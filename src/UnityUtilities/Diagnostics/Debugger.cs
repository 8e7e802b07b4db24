/*
 * Forwards debug and error messages to Unity's console through Debug.Log and Debug.LogError.
 */
namespace UnityUtilities.Diagnostics
{
    public static class Debugger
    {
        public static void Debug(string message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void Error(string message)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
