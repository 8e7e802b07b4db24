using UnityEngine;

/// <summary>
/// A hit part (head, body) of a target, on the object that holds its collider.
/// </summary>
public class AttackablePartController : MonoBehaviour
{
    public AttackableTargetController Target;
    public bool IsHead;
}
