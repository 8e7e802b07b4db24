// Stand-in for the Unity engine: UnityEngine.Collider (ray tests only), headless.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;

        /// <summary>Where a ray in this collider's local space enters it (the ray's parameter), if it does from outside.</summary>
        internal abstract bool Intersect(Vector3 origin, Vector3 direction, out float distance);

        protected static void Sphere(Vector3 origin, Vector3 direction, float radius, ref float nearest)
        {
            float a = Vector3.Dot(direction, direction), b = Vector3.Dot(origin, direction);
            var discriminant = b * b - a * (Vector3.Dot(origin, origin) - radius * radius);
            if (discriminant >= 0 && a > 0)
            {
                var t = (-b - Mathf.Sqrt(discriminant)) / a;
                if (t >= 0 && t < nearest)
                {
                    nearest = t;
                }
            }
        }
    }
}
