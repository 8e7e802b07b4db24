// Stand-in for the Unity engine: UnityEngine.Camera (projection only, nothing is drawn), headless.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                foreach (var camera in Engine.Components<Camera>())
                {
                    if (camera.enabled && camera.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>Pixels from the bottom left of the screen; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var focal = Host.ScreenHeight / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3(Host.ScreenWidth / 2f + v.x * focal / v.z, Host.ScreenHeight / 2f + v.y * focal / v.z, v.z);
        }
    }
}
