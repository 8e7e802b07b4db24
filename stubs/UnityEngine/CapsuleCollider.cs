// Stand-in for the Unity engine: UnityEngine.CapsuleCollider, headless.
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;

        /// <summary>An upright (Y) capsule, as the scenes use.</summary>
        internal override bool Intersect(Vector3 origin, Vector3 ray, out float distance)
        {
            var o = origin - center;
            // The axis is always Y here, while Unity's CapsuleCollider has a direction property
            // that can also choose X or Z.
            var axis = Vector3.up;
            var half = Mathf.Max(0, height / 2 - radius);
            distance = float.PositiveInfinity;
            Vector3 op = o - axis * o.y, dp = ray - axis * ray.y;
            float a = Vector3.Dot(dp, dp), b = Vector3.Dot(op, dp);
            var discriminant = b * b - a * (Vector3.Dot(op, op) - radius * radius);
            if (a > 1e-12f && discriminant >= 0)
            {
                var t = (-b - Mathf.Sqrt(discriminant)) / a;
                if (t >= 0 && Mathf.Abs(o.y + t * ray.y) <= half)
                {
                    distance = t;
                }
            }
            Sphere(o - axis * half, ray, radius, ref distance);
            Sphere(o + axis * half, ray, radius, ref distance);
            return !float.IsPositiveInfinity(distance);
        }
    }
}
