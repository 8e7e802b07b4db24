// Stand-in for the Cardboard SDK (GazeInputModule): casts the gaze each frame and tells the pointer.
using UnityEngine;

public class GazeInputModule : MonoBehaviour
{
    public static ICardboardPointer cardboardPointer;

    /// <summary>Null means Camera.main.</summary>
    public Camera eventCamera;

    private GameObject _target;

    /// <summary>
    /// Uses one Physics.Raycast, not the EventSystem raycasters of the SDK's BaseInputModule, and
    /// never sends enable or trigger calls.
    /// </summary>
    private void Update()
    {
        var camera = eventCamera != null ? eventCamera : Camera.main;
        if (cardboardPointer == null || camera == null)
        {
            _target = null;
            return;
        }
        RaycastHit hit;
        GameObject hitObject = null;
        if (Physics.Raycast(camera.transform.position, camera.transform.forward, out hit, float.PositiveInfinity))
        {
            hitObject = hit.collider.gameObject;
        }
        if (hitObject != null && hitObject == _target)
        {
            cardboardPointer.OnGazeStay(camera, hitObject, hit.point);
            return;
        }
        if (_target != null)
        {
            cardboardPointer.OnGazeExit(camera, _target);
        }
        _target = hitObject;
        if (hitObject != null)
        {
            cardboardPointer.OnGazeStart(camera, hitObject, hit.point);
        }
    }
}
