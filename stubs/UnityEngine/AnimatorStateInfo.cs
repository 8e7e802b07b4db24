// Stand-in for the Unity engine: UnityEngine.AnimatorStateInfo, headless.
namespace UnityEngine
{
    /// <summary>
    /// Keeps only a name and a length, unlike Unity's, which also gives normalizedTime and hashes.
    /// </summary>
    public struct AnimatorStateInfo
    {
        private readonly string _name;

        internal AnimatorStateInfo(string name, float length)
        {
            _name = name;
            this.length = length;
        }

        public float length { get; }

        public bool IsName(string name) => name == _name || name == "Base Layer." + _name;
    }
}
