// Stand-in for the Unity engine: UnityEngine.Physics (raycasts against capsule and box colliders), headless.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            var ray = direction.normalized;
            var found = false;
            foreach (var collider in Engine.Components<Collider>())
            {
                var t = collider.transform;
                if (collider.enabled
                    && collider.Intersect(t.InverseTransformPoint(origin), t.InverseTransformVector(ray), out var distance)
                    && distance <= maxDistance)
                {
                    maxDistance = distance;
                    found = true;
                    // Only collider and point are set; Unity also fills normal and distance.
                    hitInfo = new RaycastHit { collider = collider, point = origin + ray * distance };
                }
            }
            return found;
        }
    }
}
