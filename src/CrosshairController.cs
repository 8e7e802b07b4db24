using UnityEngine;

public class CrosshairController : MonoBehaviour
{
    public Animator Animator;

    /// <summary>
    /// Plays the crosshair's shoot animation from its start.
    /// </summary>
    public void Shoot()
    {
        Animator.Play("shoot", -1, 0);
    }
}
