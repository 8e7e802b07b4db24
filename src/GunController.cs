using System.Collections;
using UnityEngine;
using UnityUtilities;

/// <summary>
/// 表示玩家控制角色能力的类。
/// </summary>
public class GunController : MonoBehaviour {
    /// <summary>
    /// 更换弹匣与卸载弹匣之间的打点计时长。
    /// </summary>
    private const float WaitTimeBetweenMaginAndOut = 0.8f;


    /// <summary>
    /// 用于描述人物控制枪械的系统。
    /// </summary>
    public AimController AimSystem;

    /// <summary>
    /// 枪械的音源。
    /// </summary>
    public AudioSource AudioSource;
    /// <summary>
    /// 枪械发射时的音效。
    /// </summary>
    public AudioClip FireSoundEffect;

    /// <summary>
    /// 更换弹匣的声音效果。
    /// </summary>
    public AudioClip MaginSoundEffect;
    /// <summary>
    /// 卸载弹匣时的声音效果。
    /// </summary>
    public AudioClip MagoutSoundEffect;

    /// <summary>
    /// 枪械附带的动画系统。
    /// </summary>
    public Animator Animator;
    /// <summary>
    /// 枪械附带的射击粒子系统。
    /// </summary>
    public ParticleSystem FireParticle;
    /// <summary>
    /// 卸载弹匣的粒子特效。
    /// </summary>
    public ParticleSystem[] BulletUnloadParticle;

    /// <summary>
    /// 枪械的类型。
    /// </summary>
    public GunType Type;
    /// <summary>
    /// 枪械的配置数据。
    /// </summary>
    public GunConfigModel Properties;

    /// <summary>
    /// 当前的目标。
    /// </summary>
    protected AttackableTargetController Target;

    /// <summary>
    /// 射击间隙剩余的时间。
    /// </summary>
    protected float CoolDown;
    /// <summary>
    /// 弹匣中剩余的弹药数量。
    /// </summary>
    protected int BulletAmount;

    /// <summary>
    /// 弹药是否正在更换弹匣。
    /// </summary>
    private bool _changingBulletClip;

    /// <summary>
    /// 要等待的解开锁定的时间。
    /// 由于射击有准星动画，因此会稍稍的停顿一下以锁定射击。
    /// 为了避免玩家移开准星而无法在准星动画之间停顿开枪，
    /// 在玩家瞄准了敌人后会稍稍等待一下。
    /// </summary>
    private float _waitLockTime;

    /// <summary>
    /// 当前打到的组件。
    /// </summary>
    private AttackablePartController _shotPart;
    /// <summary>
    /// 射中的目标坐标。
    /// </summary>
    private Vector3 _shotPosition;

    /// <summary>
    /// True if the gun has been equipped and has been attached to the aim system.
    /// </summary>
    private bool _equiped;
    /// <summary>
    /// 初始化时使用的把枪装上。
    /// </summary>
    public void Equip()
    {
        BulletAmount = Properties.Capacity;
        _changingBulletClip = false;

        AttachAimSystem();
        _equiped = true;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 初始化时使用的把枪取下。
    /// </summary>
    public void Unequip()
    {
        if (_equiped)
        {
            DetachAimSystem();
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 开始射击
    /// </summary>
    public void Shoot(float dt)
    {
        // The cooldown is counted down only while Shoot is being called, so it pauses when the
        // player is not firing.
        if (CoolDown.GreaterThan(0f))
        {
            CoolDown -= dt;

            return;
        }

        // The ammo check comes before the lock wait, so an empty clip starts reloading even
        // without a target.
        if (!CheckBulletAmount()) return;

        // After a new target is aimed, the first shot waits 0.1 s to let the crosshair animation
        // settle.
        if (_waitLockTime.GreaterThan(0f))
        {
            _waitLockTime -= dt;

            return;
        }
        
        if (!CheckRange()) return;

        // Ammo is spent and the cooldown restarts even when ShootTarget reports no hit.
        BulletAmount--;
        CoolDown = Properties.CoolDown;

        if (AimSystem.ShootTarget(out _shotPart, out _shotPosition))
        {
            // Target is not null here because CheckRange returned true just above.
            Target.BeAttacked(_shotPart, _shotPosition, Properties.Damage,Properties.SpecialTarget,Properties.SpecialUp);
        }

        GameSceneController.Instnace.LeftCrosshair.Shoot();
        GameSceneController.Instnace.RightCrosshair.Shoot();
        PlayShootEffect();
    }

    /// <summary>
    /// 播放射击的声音和动画等。
    /// </summary>
    protected void PlayShootEffect()
    {
        AudioSource.PlayOneShot(FireSoundEffect);
        Animator.Play("fire", -1, 0);

        FireParticle.Play();
        // Random.Range with int arguments excludes the maximum, so any index in the array can be
        // chosen. An empty array would throw.
        BulletUnloadParticle[Random.Range(0, BulletUnloadParticle.Length)].Play();
    }

    /// <summary>
    /// 检查目标是否在枪械的射程之内。
    /// </summary>
    /// <returns>如果目标在射程之内返回真。</returns>
    protected bool CheckRange()
    {
        if (Properties == null) throw new System.Exception("Properties have not loaded.");
        if (Target == null) return false;

        // This compares local positions, so the distance is only meaningful if both transforms
        // share the same parent space.
        float distance = Vector3.Distance(GameSceneController.Instnace.ShootPosition.localPosition,
                                          Target.transform.localPosition);
        return distance.LessThanOrEquals(Properties.Range);
    }

    /// <summary>
    /// 检查枪械的剩余弹药。
    /// </summary>
    /// <returns>如果弹药足量返回真。</returns>
    /// <remarks>如果没有返回假，并且自动显示枪械更换子弹夹的动作。</remarks>
    protected bool CheckBulletAmount()
    {
        // Only exactly zero means empty; Shoot never decrements below zero.
        if (BulletAmount != 0) return true;
        // This flag stops a second reload coroutine from starting while one is already running.
        if (_changingBulletClip) return false;

        _changingBulletClip = true;
        FireParticle.Stop();

        StartCoroutine(ChangeBulletClip());

        return false;
    }

    /// <summary>
    /// 执行更换弹匣的操作。
    /// </summary>
    /// <returns>返回一个协同操作列表。</returns>
    private IEnumerator ChangeBulletClip()
    {
        Animator.Play("reload");

        AudioSource.PlayOneShot(MagoutSoundEffect);

        // The magazine-in sound plays once the magazine-out clip has finished plus a 0.8 s gap.
        yield return new WaitForSeconds(MagoutSoundEffect.length + WaitTimeBetweenMaginAndOut);

        AudioSource.PlayOneShot(MaginSoundEffect);

        // The rest of the reload animation is waited out. If the animation is shorter than the
        // sounds plus the gap, the wait is negative and ends at once.
        yield return new WaitForSeconds(Animator.GetCurrentAnimatorStateInfo(0).length - MagoutSoundEffect.length - WaitTimeBetweenMaginAndOut);

        _changingBulletClip = false;
        // Ammo is refilled only when the coroutine finishes; disabling the object before then
        // leaves the changing flag set.
        BulletAmount = Properties.Capacity;
    }

    /// <summary>
    /// 当准星瞄准一个目标时使用的事件。
    /// </summary>
    /// <param name="target">被瞄准的目标。</param>
    private void OnTargetAimed(AttackableTargetController target)
    {
        _waitLockTime = 0.1f;
        Target = target;
    }

    /// <summary>
    /// 当取消一个目标的瞄准时使用的事件。
    /// </summary>
    private void OnTargetReleased()
    {
        Target = null;
        if (FireParticle != null) FireParticle.Stop();
    }

    /// <summary>
    /// 将瞄准辅助系统附加至此枪械。
    /// </summary>
    private void AttachAimSystem()
    {
        // These are static events, so every gun that stays equipped receives aim notifications;
        // Unequip detaches them.
        AimController.Aimed += OnTargetAimed;
        AimController.Released += OnTargetReleased;
    }

    /// <summary>
    /// 将瞄准辅助系统从此枪械拆除。
    /// </summary>
    private void DetachAimSystem()
    {
        AimController.Aimed -= OnTargetAimed;
        AimController.Released -= OnTargetReleased;
    }
}
