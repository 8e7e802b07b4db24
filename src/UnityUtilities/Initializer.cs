using UnityEngine;

namespace UnityUtilities
{
    /// <summary>
    /// A behaviour kept across scene loads, for the library's components and coroutines.
    /// </summary>
    public class Initializer : MonoBehaviour
    {
        private static Initializer _instance;

        /// <summary>
        /// Created on first use, and again if it has been destroyed.
        /// </summary>
        public static Initializer Instance
        {
            get
            {
                if (_instance == null)
                {
                    var host = new GameObject("Initializer");
                    DontDestroyOnLoad(host);
                    _instance = host.AddComponent<Initializer>();
                }
                return _instance;
            }
        }
    }
}
