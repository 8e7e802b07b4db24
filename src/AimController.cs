using System;
using UnityEngine;

/// <summary>
/// Casts the gaze ray along this transform's forward and tells which live target it rests on.
/// </summary>
public class AimController : MonoBehaviour
{
    public static event Action<AttackableTargetController> Aimed;
    public static event Action Released;

    private AttackableTargetController _target;

    private void Update()
    {
        AttackablePartController part;
        Vector3 point;
        if (ShootTarget(out part, out point))
        {
            if (part.Target != _target)
            {
                _target = part.Target;
                Aimed?.Invoke(_target);
            }
        }
        else if (_target != null)
        {
            _target = null;
            Released?.Invoke();
        }
    }

    /// <summary>
    /// Casts the gaze now; true with the part and point hit when it rests on a part of a live target.
    /// </summary>
    public bool ShootTarget(out AttackablePartController part, out Vector3 point)
    {
        RaycastHit hit;
        part = null;
        point = Vector3.zero;
        if (!Physics.Raycast(transform.position, transform.forward, out hit))
        {
            return false;
        }
        var hitPart = hit.collider.GetComponent<AttackablePartController>();
        if (hitPart == null || hitPart.Target == null || hitPart.Target.IsDied)
        {
            return false;
        }
        part = hitPart;
        point = hit.point;
        return true;
    }
}
