using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Something the player's gun or the zombies can hit: the crystal and the zombies.
/// </summary>
public abstract class AttackableTargetController : MonoBehaviour
{
    public AudioSource AudioSource;
    public Animator Animator;
    public AudioClip HurtSoundEffect;
    public AudioClip DiedSoundEffect;

    public bool IsDied { get; protected set; }

    public event Action<AttackableTargetController> Died;

    protected AttackablePartController _headPart;
    protected AttackablePartController _beShotPart;
    protected Vector3 _beShotPos;

    protected virtual void Awake()
    {
        foreach (var part in GetComponentsInChildren<AttackablePartController>(true))
        {
            if (part.IsHead)
            {
                _headPart = part;
            }
        }
    }

    protected virtual void Update()
    {
    }

    /// <summary>
    /// Records the part and the point hit; the subclasses take the damage.
    /// </summary>
    public virtual void BeAttacked(AttackablePartController part, Vector3 pos, float damage, List<string> specialTarget = null, List<float> specialUp = null)
    {
        _beShotPart = part;
        _beShotPos = pos;
    }

    protected virtual void PlayHurtEffect()
    {
    }

    protected virtual void PlayHeadShootEffect()
    {
    }

    protected virtual void PlayDeidEffect()
    {
        IsDied = true;
        Died?.Invoke(this);
    }
}
