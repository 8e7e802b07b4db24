/*
 * Tracks a crystal's health and shows it as a row of tinted segments. Reset refills health, gives
 * each segment a fresh material and hides the danger tips. BeAttacked subtracts damage, then
 * PlayHurtEffect runs while health stays above zero and PlayDeidEffect otherwise. Segments are
 * recoloured only when their visible count changes, and death plays a timed explosion before the
 * base death handling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityUtilities;

public class CrystalController : AttackableTargetController {
    public Texture2D KeduTexture;
    public Color BrokenColor;
    public Color HealthyColor;
    public Color WarningColor;
    public Color DangerousColor;
    public MeshRenderer[] Kedu;
    public ParticleSystem PreBombEffect;
    public ParticleSystem BombEffect;
    /// <summary>
    /// hurt.
    /// </summary>
    public ParticleSystem BeAttackedEffect;
    public GameObject Body;
    public Animator[] DangerousTips = new Animator[0];

    private float _currentHp;
    /// <summary>
    /// Health covered by one segment; with CrystalHp 100 and 10 segments this is 10.
    /// </summary>
    private float _hpPerKedu;
    private int _currentKedu;
    /// <summary>
    /// Ensures the danger tips are switched on only the first time health falls into the lowest
    /// third after a Reset.
    /// </summary>
    private bool _dangerousTipsShown;

    public void Reset()
    {
        _currentHp = ConfigModel.CrystalHp;
        _currentKedu = Kedu.Length;

        _hpPerKedu = ConfigModel.CrystalHp/_currentKedu;
        for (int i = 0; i < Kedu.Length; i++)
        {
            // Each segment gets a material of its own so that tinting one segment does not
            // recolour the others; the one from the last reset is destroyed.
            Destroy(Kedu[i].material);
            Kedu[i].material = new Material(Shader.Find ("Particles/Additive"));
            Kedu[i].material.mainTexture = KeduTexture;
            Kedu[i].material.SetColor("_TintColor",HealthyColor);
        }
        Body.SetActive(true);
        BombEffect.Stop(true);
        IsDied = false;
        _dangerousTipsShown = false;
        for (int i = 0; i < DangerousTips.Length; i++)
        {
            DangerousTips[i].SetBool("IsDangerous",false);
            // Alpha is set to zero so each tip stays invisible while its animator is disabled.
            Color color = DangerousTips[i].transform.GetComponent<UnityEngine.UI.Image>().color;
            DangerousTips[i].transform.GetComponent<UnityEngine.UI.Image>().color = new Color(color.r,color.g,color.b,0);
            DangerousTips[i].enabled = false;
        }
    }

    /// <summary>
    ///  damage. 
    /// </summary>
    /// <param name="part">The object for damaged.</param>
    /// <param name="pos">Position.</param>
    /// <param name="damage">Damage.</param>
    public override void BeAttacked(AttackablePartController part, Vector3 pos, float damage, List<string> specialTarget = null, List<float> specialUp = null)
    {
        // Hits after death, including during the explosion delay, are dropped before they reach
        // the base class.
        if (IsDied) return;
        base.BeAttacked(part, pos, damage,specialTarget,specialUp);

        _currentHp -= damage;
        if (_currentHp.GreaterThan(0f))
        {
			PlayHurtEffect();
		}
		else {
			PlayDeidEffect();
		}
    }

    protected override void PlayHurtEffect()
    {
        base.PlayHurtEffect();

        // Visible segments = floor(hp / hpPerSegment) + 1, capped at the total; e.g. 10 segments
        // of 10 hp and hp 35 give floor(3.5) + 1 = 4.
        if (_currentKedu != Mathf.Min(Mathf.FloorToInt(_currentHp/_hpPerKedu) + 1,Kedu.Length))
        {
            _currentKedu = Mathf.Min(Mathf.FloorToInt(_currentHp/_hpPerKedu) + 1,Kedu.Length);
            Color color = HealthyColor;
            // Thresholds use integer division: with 10 segments, 3 or fewer is dangerous and 4 to
            // 6 (10/3*2 = 6) is warning, so 4 visible segments turn WarningColor and indices 0 to
            // 5 show BrokenColor.
            if (_currentKedu <= Kedu.Length/3)
            {
                color = DangerousColor;
            }
            else if (_currentKedu <= Kedu.Length/3*2)
            {
                color = WarningColor;
            }
            int disabledAmount = Kedu.Length - _currentKedu;
            for (int i = 0; i < Kedu.Length; i++)
            {
                if (i < disabledAmount)
                {
                    Kedu[i].material.SetColor("_TintColor",BrokenColor);
                }
                else
                {
                    Kedu[i].material.SetColor("_TintColor", color);
                }
            }

            if (!_dangerousTipsShown && _currentKedu <= Kedu.Length/3)
            {
                _dangerousTipsShown = true;
                for (int i = 0; i < DangerousTips.Length; i++)
                {
                    DangerousTips[i].enabled = true;
                    DangerousTips[i].SetBool("IsDangerous",true);
                }
            }
        }

        AudioSource.PlayOneShot(HurtSoundEffect);
        BeAttackedEffect.Play(true);
        BeAttackedEffect.Emit(1);
    }

    protected override void PlayDeidEffect()
    {
        // Set before the coroutine starts so BeAttacked rejects further hits during the
        // three-second explosion sequence.
        IsDied = true;
        StartCoroutine(PlayBombEffect());
    }

    private IEnumerator PlayBombEffect()
    {
        PreBombEffect.Play(true);
        yield return new WaitForSeconds(1.5f);
        PreBombEffect.Stop();
        // The body hides after the 1.5 s pre-bomb effect, and base death handling runs 1.5 s after
        // that.
        Body.SetActive(false);
        AudioSource.PlayOneShot(DiedSoundEffect);
        BombEffect.Play(true);
        yield return new WaitForSeconds(1.5f);

        base.PlayDeidEffect();
    }
}
