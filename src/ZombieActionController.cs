/*
 * Drives a melee zombie toward the CrystalController on the scene object named "shuijing". It
 * walks until it is within 2 units, then faces the crystal and strikes on a cooldown; each strike
 * deals Properties.Damage one second after the attack animation starts. Walk sounds are rationed
 * through static fields, so one zombie's sound changes when the others can play theirs. BeAttacked
 * applies the head-shot multiplier, lowers Properties.Hp in place and picks the hurt or death
 * effect. Death stops the NavMeshAgent, removes the tracked decals, sinks the body and destroys
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityFramework.Utilites;
using UnityUtilities;

public class ZombieActionController : AttackableTargetController
{

    public ParticleSystem BleedingParticleSystem;

    public NavMeshAgent NavMeshAgent;

    public AudioClip EnterSoundEffect;

    public AudioClip WalkSoundEffect;

    public AudioClip AngrySoundEffect;

    public ZombieConfigModel Properties;

    private List<GameObject> _bulletHoles;

    public Transform Destination;

    /// <summary>
    /// Shared by every zombie: each living zombie adds 0.12 per second, so the value fills faster
    /// when more zombies are alive.
    /// </summary>
    private static float _walkSoundEffectRatio;
    private static float _angrySoundEffectRatio;
    /// <summary>
    /// Name prefix of the zombie that last played a walk sound; the initial "~" lets the first
    /// zombie through.
    /// </summary>
    private static string _lastWalkSoundZomie = "~";

    private CrystalController _crystal;

    private float _coolDown = 0;

    private bool isAttack = false;


    public void InitializeMoveAction(Vector3 startPos)
    {
        transform.position = startPos;
        Animator.SetFloat("Speed", 0.6f);
        AudioSource.PlayOneShot(EnterSoundEffect);
    }

    protected override void Awake()
    {
        base.Awake();
        _bulletHoles = new List<GameObject>();
        // Awake needs an object named shuijing with a CrystalController in the scene, and
        // Destination defaults to that object.
        _crystal = GameObject.Find("shuijing").GetComponent<CrystalController>();
        Destination = _crystal.transform;
    }

    protected override void Update()
    {
        base.Update();
        if (!IsDied)
        {
            _walkSoundEffectRatio += Time.deltaTime * 0.12f;
            // A random value in [0.5, 1] must not exceed the ratio, so no sound plays below 0.5
            // and one always plays from 1; with one zombie alive, that is about 4.2 s and 8.3 s.
            if (WalkSoundEffect != null && !name.StartsWith(_lastWalkSoundZomie) && Random.Range(0.5f, 1f).LessThanOrEquals(_walkSoundEffectRatio))
            {
                // The name must contain an underscore; the prefix is everything before the first
                // one, so "type_3" gives "type" and blocks other "type" zombies from playing next.
                _lastWalkSoundZomie = name.Substring(0, name.IndexOf("_"));
                _walkSoundEffectRatio = 0;
                PlayWalkSound();
            }
            var distance = Vector3.Distance(transform.position, Destination.position);
            // Beyond 2 units the zombie stops attacking and walks; within 2 units it turns to the
            // crystal.
            if (distance > 2f)
            {
                if (isAttack)
                {
                    isAttack = false;
                }
            }
            else
            {
                transform.LookAt(Destination);
                isAttack = true;
            }
            if (isAttack)
            {
                _coolDown -= Time.deltaTime;
                // _coolDown is not reset when the zombie leaves range, so a zombie that returns
                // with it already spent strikes at once.
                if (_coolDown.LessThanOrEquals(0f))
                {
                    _coolDown = Properties.CoolDown;
                    Animator.SetBool("IsMove", false);
                    StartCoroutine(PlayAttackEffect());
                }
            }
            else
            {
                Animator.SetBool("IsMove", true);
            }
        }
    }

    protected override void PlayHeadShootEffect()
    {
        var biaoxue_head = PrefabManager.Instantiate("biaoxue_head");
        biaoxue_head.transform.parent = _beShotPart.transform;
        biaoxue_head.transform.localPosition = _beShotPart.transform.InverseTransformPoint(_beShotPos);
        base.PlayHeadShootEffect();
    }

    protected override void PlayHurtEffect()
    {
        Animator.Play("hit");
        AudioSource.PlayOneShot(HurtSoundEffect);
        var localPosition = _beShotPart.transform.InverseTransformPoint(_beShotPos);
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
        // Stop is called only on an agent that is active and enabled.
        if (NavMeshAgent.isActiveAndEnabled)
        {
            NavMeshAgent.Stop();
        }
        foreach (var item in _bulletHoles)
        {
            Destroy(item);
        }
        _bulletHoles.Clear();
        Animator.Play("death" + Random.Range(1, 3),-1,0);
        AudioSource.PlayOneShot(DiedSoundEffect);
        // Sinks 0.5 below its current local height after 5 s, then destroys itself.
        transform.DOLocalMoveY(transform.localPosition.y - (0.5f), 1f).SetDelay(5f).OnComplete(() => { Destroy(this.gameObject); });
    }

    public override void BeAttacked(AttackablePartController part, Vector3 pos, float damage, List<string> specialTarget = null, List<float> specialUp = null)
    {
        base.BeAttacked(part, pos, damage, specialTarget, specialUp);

        // Matching instance ids marks a head hit, which scales damage by
        // ConfigModel.HeadShotRatio.
        if (_headPart.GetInstanceID() == _beShotPart.GetInstanceID())
        {
            Properties.Hp -= damage * ConfigModel.HeadShotRatio;
            PlayHeadShootEffect();
        }
        else
        {
            Properties.Hp -= damage;
        }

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
        AudioSource.PlayOneShot(WalkSoundEffect);
    }

    private IEnumerator PlayAttackEffect()
    {
        Animator.Play("Attack",-1,0);
        // The crystal receives a null part, a zero position and no special lists.
        yield return new WaitForSeconds(1f);
        _crystal.BeAttacked(null, Vector3.zero, Properties.Damage, null, null);
    }

}
