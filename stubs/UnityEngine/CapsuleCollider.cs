// Stand-in for the Unity engine: UnityEngine.CapsuleCollider, headless.
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;

        public int direction = 1;

        internal override bool Intersect(Vector3 origin, Vector3 ray, out float distance)
        {
            var o = origin - center;
            var axis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
            var half = Mathf.Max(0, height / 2 - radius);
            distance = float.PositiveInfinity;
            Vector3 op = o - axis * o[direction], dp = ray - axis * ray[direction];
            float a = Vector3.Dot(dp, dp), b = Vector3.Dot(op, dp);
            var discriminant = b * b - a * (Vector3.Dot(op, op) - radius * radius);
            if (a > 1e-12f && discriminant >= 0)
            {
                var t = (-b - Mathf.Sqrt(discriminant)) / a;
                if (t >= 0 && Mathf.Abs(o[direction] + t * ray[direction]) <= half)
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
