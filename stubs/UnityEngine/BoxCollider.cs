// Stand-in for the Unity engine: UnityEngine.BoxCollider, headless.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool Intersect(Vector3 origin, Vector3 ray, out float distance)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            distance = 0;
            for (var i = 0; i < 3; i++)
            {
                float o = origin[i] - center[i], half = size[i] / 2;
                if (Mathf.Abs(ray[i]) < 1e-12f)
                {
                    if (Mathf.Abs(o) > half)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-half - o) / ray[i], t2 = (half - o) / ray[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            return near <= far && near >= 0;
        }
    }
}
