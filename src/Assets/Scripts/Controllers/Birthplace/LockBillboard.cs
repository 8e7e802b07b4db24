/*
 * Each frame, rotates this object to match the assigned camera's forward and up directions,
 * keeping it parallel to the camera's view plane.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers.Birthplace
{
    /// <summary>
    /// 广告牌
    /// </summary>
    public class LockBillboard : MonoBehaviour
    {
        public Camera Camera;

        private void Update()
        {
            transform.LookAt(transform.position + Camera.transform.rotation * Vector3.forward,
                                Camera.transform.rotation * Vector3.up);
        }
    }
}
