/*
 * Drives a ranged zombie that never moves in this code. After its animator first reaches the idle
 * state, it attacks on a cooldown. BeAttacked applies the head-shot multiplier, lowers
 * Properties.Hp in place and picks the hurt or death effect. Hurt effects spawn decals that are
 * tracked in _bulletHoles so that death can remove them. Death clears the scene's ranged-zombie
 * flag, sinks the body and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityFramework.Utilites;
using UnityUtilities;

public class RangedZombieActionController : AttackableTargetController
{

    public ParticleSystem BleedingParticleSystem;

    public AudioClip EnterSoundEffect;

    public ZombieConfigModel Properties;

    /// <summary>
    /// Blood decals parented to the parts that were hit; all are destroyed together on death.
    /// </summary>
    private List<GameObject> _bulletHoles;

    /// <summary>
    /// Starts at 0, so the first attack fires on the first frame after attacking begins.
    /// </summary>
    private float _coolDown = 0;

    private bool isAttack = false;

    public void InitializeMoveAction(Vector3 startPos)
    {
        transform.position = startPos;
        AudioSource.PlayOneShot(EnterSoundEffect);
    }

    protected override void Awake()
    {
        base.Awake();
        _bulletHoles = new List<GameObject>();
    }

    protected override void Update()
    {
        base.Update();
        if (!IsDied)
        {
            // isAttack latches: nothing here sets it back to false, so attacks keep cycling after
            // the idle state is left.
            if (Animator.GetCurrentAnimatorStateInfo(0).IsName("idle") && !isAttack)
            {
                isAttack = true;
                Debug.Log(this.isAttack);
            }
            if (isAttack)
            {
                _coolDown -= Time.deltaTime;
                if (_coolDown.LessThanOrEquals(0f))
                {
                    // For example, a CoolDown of 3 gives an attack about every 3 s of scaled time.
                    _coolDown = Properties.CoolDown;
                    StartCoroutine(PlayAttackEffect());
                }
            }
        }
    }

    protected override void PlayHeadShootEffect()
    {
        var biaoxue_head = PrefabManager.Instantiate("biaoxue_head");
        biaoxue_head.transform.parent = _beShotPart.transform;
        // Converts the world hit point into the hit part's local space, so the prefab sits on the
        // wound and moves with the part.
        biaoxue_head.transform.localPosition = _beShotPart.transform.InverseTransformPoint(_beShotPos);
        base.PlayHeadShootEffect();
    }

    protected override void PlayHurtEffect()
    {
        Animator.Play("hit");
        AudioSource.PlayOneShot(HurtSoundEffect);
        var localPosition = _beShotPart.transform.InverseTransformPoint(_beShotPos);
        // Random.Range with int arguments excludes the upper bound, so this picks xuedong_1 or
        // xuedong_2.
        var _xuedong = PrefabManager.Instantiate("xuedong_" + Random.Range(1, 3));
        _bulletHoles.Add(_xuedong);
        _xuedong.transform.parent = _beShotPart.transform;
        _xuedong.transform.localPosition = localPosition;
        var _biaoxue = PrefabManager.Instantiate("biaoxue_body");
        _bulletHoles.Add(_biaoxue);
        _biaoxue.transform.parent = _beShotPart.transform;
        _biaoxue.transform.localPosition = localPosition;
        base.PlayHurtEffect();
    }
    protected override void PlayDeidEffect()
    {
        base.PlayDeidEffect();
        foreach (var item in _bulletHoles)
        {
            Destroy(item);
        }
        _bulletHoles.Clear();
        Animator.Play("death" + Random.Range(1, 3),-1,0);
        // Marks the scene as having no ranged zombie.
        GameSceneController.Instnace.ExistRangedZombie = false;
        AudioSource.PlayOneShot(DiedSoundEffect);
        // After a 5 s delay, the body moves to local y −1.3 over 1 s, and then the object is
        // destroyed.
        transform.DOLocalMoveY(-1.3f, 1f).SetDelay(5f).OnComplete(() => { Destroy(this.gameObject); });
    }

    public override void BeAttacked(AttackablePartController part, Vector3 pos, float damage, List<string> specialTarget = null, List<float> specialUp = null)
    {
        base.BeAttacked(part, pos, damage, specialTarget, specialUp);

        // Matching instance ids marks a head hit; for example, 10 damage with a ratio of 2 removes
        // 20 Hp.
        if (_headPart.GetInstanceID() == _beShotPart.GetInstanceID())
        {
            Properties.Hp -= damage * ConfigModel.HeadShotRatio;
            PlayHeadShootEffect();
        }
        else
        {
            Properties.Hp -= damage;
        }

        // Hp of exactly 0 or below counts as death.
        if (Properties.Hp.GreaterThan(0))
        {
            PlayHurtEffect();
        }
        else
        {
            PlayDeidEffect();
        }

    }

    private void PlayWalkSound()
    {
    }

    /// <summary>
    /// Only restarts the attack animation; nothing follows the one-second wait.
    /// </summary>
    private IEnumerator PlayAttackEffect()
    {
        Animator.Play("Attack", -1, 0);
        yield return new WaitForSeconds(1f);
    }
}
