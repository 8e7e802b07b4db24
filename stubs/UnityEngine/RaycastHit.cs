// Stand-in for the Unity engine: UnityEngine.RaycastHit, headless.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }
}
