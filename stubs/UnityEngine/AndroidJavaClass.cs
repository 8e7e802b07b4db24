// Stand-in for the Unity engine: UnityEngine.AndroidJavaClass (answers the host set), headless.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        private readonly string _className;

        public AndroidJavaClass(string className)
        {
            _className = className;
        }

        /// <summary>Host.AndroidAnswers["className.methodName"], or the default when the host set none.</summary>
        public T CallStatic<T>(string methodName, params object[] args) =>
            Host.AndroidAnswers.TryGetValue(_className + "." + methodName, out var answer) ? (T)answer : default;

        public void Dispose()
        {
        }
    }
}
