/*
 * Runs one play session: on start it loads config, resets the session, picks the level's wave list
 * and equips the selected gun. Then each unpaused frame it moves a state machine in SharedModel
 * between a rest countdown and play. During play it spawns wave entries in order as the wave
 * timeline reaches each entry's Timeline, and it opens the next wave only when every tracked
 * zombie has died. Zombie deaths feed kill counts through the Died event, and the crystal's Died
 * event freezes the game for game over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityFramework.Controllers;
using UnityFramework.Utilites;
using UnityStandardAssets.ImageEffects;
using UnityUtilities;
using UnityUtilities.Diagnostics;

public class GameSceneController : BaseSceneController
{
    /// <summary>
    /// Assigned in Start, so it stays null until this controller has started.
    /// </summary>
    public static GameSceneController Instnace;

    public CrosshairController LeftCrosshair;
    public CrosshairController RightCrosshair;
    public Transform ShootPosition;
    public Grayscale GrayScreenEffect;
    public GameObject GameoverLayer;
    public Transform ZombieParentTransform;
    /// <summary>
    /// Start joins these four lists in this order, and a wave entry's BirthPlace is a 1-based index
    /// into the joined list, so reordering or resizing them shifts every spawn point.
    /// </summary>
    public List<Transform> ZombieCrawlOutPlaces;
    public List<Transform> ZombieJumpOutPlaces;
    public List<Transform> ZombieWalkOutPlaces;
    public List<Transform> ZombieRangedBirthPlaces;
    public AudioClip BattleBackground;
    public AudioClip RestBackground;
    public AudioSource BackgroundAudioSource;

    private List<Transform> _zombieOutPlaces;
    /// <summary>
    /// Seconds of rest left before the next wave; it only counts down in WaitForNextWave.
    /// </summary>
    private float _nextWaveCountDown;
    /// <summary>
    /// Seconds since the current wave entered Playing, compared against each entry's Timeline.
    /// </summary>
    private float _waveTimeline;
    /// <summary>
    /// Index into _waveList of the next entry to spawn; only Initialize sets it back to 0.
    /// </summary>
    private int _zombieIndex;
    /// <summary>
    /// Zombies spawned and not yet dead; an empty list is what lets a finished wave advance.
    /// </summary>
    private readonly List<AttackableTargetController> _zombieList = new List<AttackableTargetController>();
    private List<WaveConfigModel> _waveList;
    /// <summary>
    /// While true, InstantiateZombie spawns nothing for type 5 entries, but Update still steps past
    /// them.
    /// </summary>
    public bool ExistRangedZombie = false;
    private GunController _equippedGun;
    //核心
    private CrystalController _crystal;

    protected override void Awake()
    {
        base.Awake();
        // Config is loaded here so that LevelConfigs, GunConfigs and ZombieConfigs are filled
        // before Start reads them.
        ConfigModel.LoadConfig();
        DOTween.Init();
    }

    protected override void Start()
    {
        base.Start();
        Instnace = this;
        //获取核心
        _crystal = GameObject.Find("shuijing").GetComponent<CrystalController>();
        //核心被攻破监听器
        _crystal.Died += Gameover;
        // Must run after _crystal is assigned, because Initialize calls _crystal.Reset.
        Initialize();
        // Initialize has just set CurrentLevel to 1, so this reads level 1's waves.
        _waveList = ConfigModel.LevelConfigs[SharedModel.Instance.CurrentLevel].Waves;

        _zombieOutPlaces = new List<Transform>();
        _zombieOutPlaces.AddRange(ZombieCrawlOutPlaces);
        _zombieOutPlaces.AddRange(ZombieJumpOutPlaces);
        _zombieOutPlaces.AddRange(ZombieWalkOutPlaces);
        _zombieOutPlaces.AddRange(ZombieRangedBirthPlaces);

        // Keeps the BirthPlace - 1 lookup in Update under the list count; for example, 2 crawl, 3
        // jump, 1 walk and 1 ranged place give 7 entries, so BirthPlace 8 throws here. Max also
        // throws on an empty wave list.
        if (_waveList.Max(p => p.BirthPlace) > _zombieOutPlaces.Count)
        {
            throw new Exception("Level config has some error.");
        }

        // true includes inactive guns, so an inactive gun can still be found and equipped.
        var guns = GetComponentsInChildren<GunController>(true);
        for (var i = 0; i < guns.Length; i++)
        {
            if (guns[i].Type == SharedModel.Instance.SelectedGun)
            {
                _equippedGun = guns[i];
                // GunConfigs is indexed by the gun type's integer value.
                _equippedGun.Properties = ConfigModel.GunConfigs[(int) guns[i].Type];
                _equippedGun.Equip();
            }
            else
            {
                guns[i].Unequip();
            }
        }

        // The analytics event is logged only on Android and iPhone.
        if (SharedModel.Instance.SelectedGun == GunType.Ak47)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                FlurryAgent.Instance.logEvent("GunType.AK47");
            }
        }
        else if (SharedModel.Instance.SelectedGun == GunType.DesertEagle)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                FlurryAgent.Instance.logEvent("GunType.DesertEagle");
            }
        }
    }

    private void Update()
    {
        // Gameover sets timeScale to 0, so this guard stops the countdown, spawning and shooting
        // altogether.
        if (Time.timeScale.LessThan(0.1f))
        {
            return;
        }

        switch (SharedModel.Instance.GameState)
        {
            case GameState.WaitForNextWave:
                // Initialize sets the countdown to 0, so the first wave starts on the first
                // unpaused frame.
                if (_nextWaveCountDown.GreaterThan(0))
                {
                    _nextWaveCountDown -= Time.deltaTime;
                }
                else
                {
                    SharedModel.Instance.GameState = GameState.Playing;
                    // Entry Timelines count from the moment a wave starts, so the timeline
                    // restarts here.
                    _waveTimeline = 0;
                    if (BackgroundAudioSource.isPlaying)
                    {
                        BackgroundAudioSource.Stop();
                    }
                    BackgroundAudioSource.clip = BattleBackground;
                    BackgroundAudioSource.loop = true;
                    BackgroundAudioSource.Play();
                }
                break;
            case GameState.Playing:
                _waveTimeline += Time.deltaTime;
                // Once every entry of the level has spawned, nothing more spawns and the wave stays;
                // the gun below still fires.
                if (_zombieIndex >= _waveList.Count)
                {
                    break;
                }
                // An entry with a later Id means the current wave has spawned all of its entries.
                // For example, with entries (Id 1, Timeline 0), (Id 1, Timeline 2), (Id 2,
                // Timeline 0), the third entry waits until both wave 1 zombies die; then
                // CurrentWave becomes 2 and the rest countdown starts.
                if (_waveList[_zombieIndex].Id > SharedModel.Instance.CurrentWave)
                {
                    if (_zombieList.Count == 0)
                    {
                        SharedModel.Instance.CurrentWave++;
                        if (SharedModel.Instance.CurrentWave > SharedModel.Instance.HistoryWave)
                        {
                            SharedModel.Instance.HistoryWave = SharedModel.Instance.CurrentWave;
                        }
                        // Rest length between waves; the next Playing state begins when it reaches
                        // 0.
                        _nextWaveCountDown = ConfigModel.WaveInterval;
                        SharedModel.Instance.GameState = GameState.WaitForNextWave;
                        if (BackgroundAudioSource.isPlaying)
                        {
                            BackgroundAudioSource.Stop();
                        }
                        BackgroundAudioSource.clip = RestBackground;
                        BackgroundAudioSource.loop = true;
                        BackgroundAudioSource.Play();
                    }
                }
                else
                {
                    // At most one entry spawns per frame, even when several are already due.
                    if (_waveTimeline.GreaterThanOrEquals(_waveList[_zombieIndex].Timeline))
                    {
                        // BirthPlace is 1-based, hence the - 1.
                        InstantiateZombie(ConfigModel.ZombieConfigs[_waveList[_zombieIndex].ZomieId],
                            _zombieOutPlaces[_waveList[_zombieIndex].BirthPlace - 1].localPosition);
                        _zombieIndex++;
                    }
                }

                break;
        }

        // The equipped gun gets every unpaused frame's delta time, whatever the game state.
        _equippedGun.Shoot(Time.deltaTime);
    }

    /// <summary>
    /// Spawns one zombie from config at pos under ZombieParentTransform. It gives the zombie its
    /// own copy of the config and tracks it in _zombieList until it dies.
    /// </summary>
    private void InstantiateZombie(ZombieConfigModel config, Vector3 pos)
    {
        // Type 5 takes the ranged controller path, with a spawn rotated 180 degrees about Y.
        if (config.Type == 5)
        {
            if(ExistRangedZombie == false)
            {
                var zombieClone = PrefabManager.Instantiate(string.Format("Zombies/Zombie_{0}", config.Type),
                pos, Quaternion.Euler(new Vector3(0, 180, 0)));
                zombieClone.transform.parent = ZombieParentTransform;
                // The name ends with _zombieIndex, which Update increments only after this call,
                // so each spawn gets a distinct suffix.
                zombieClone.name = string.Format("{0}_{1}", config.Name, _zombieIndex);
                var controller = zombieClone.GetComponent<RangedZombieActionController>();
                // Each zombie gets its own ZombieConfigModel, so editing a controller's Properties
                // does not touch the shared ZombieConfigs entry.
                controller.Properties = new ZombieConfigModel
                {
                    Id = config.Id,
                    CoolDown = config.CoolDown,
                    Damage = config.Damage,
                    Description = config.Description,
                    Hp = config.Hp,
                    MoveSpeed = config.MoveSpeed,
                    Name = config.Name,
                    Range = config.Range,
                    Type = config.Type
                };
                // ZombieDied removes the zombie from _zombieList, and that removal lets the wave
                // end.
                controller.Died += ZombieDied;
                controller.InitializeMoveAction(pos);
                _zombieList.Add(controller);

                ExistRangedZombie = true;
            }
            
        }
        else
        {
            var zombieClone = PrefabManager.Instantiate(string.Format("Zombies/Zombie_{0}", config.Type),
                pos, Quaternion.identity);
            zombieClone.transform.parent = ZombieParentTransform;
            zombieClone.name = string.Format("{0}_{1}", config.Name, _zombieIndex);
        
            var navMeshAgent = zombieClone.GetComponent<NavMeshAgent>();
            // Type 2 spawns with its capsule colliders off; RockstarStandUpEnd turns them back on.
            if (config.Type == 2)
            {
                var capsuleColliders = zombieClone.GetComponentsInChildren<CapsuleCollider>();
                for(int i=0; i<capsuleColliders.Length; i++)
                {
                    capsuleColliders[i].enabled = false;
                }

            }
            else
            {
                // Other types start with the agent disabled and speed 0; OnMoveStart or
                // ZombieGirlIdleEnd enables it later.
                navMeshAgent.speed = 0;
                navMeshAgent.enabled = false;
            }
            var controller = zombieClone.GetComponent<ZombieActionController>();
            controller.Properties = new ZombieConfigModel
            {
                Id = config.Id,
                CoolDown = config.CoolDown,
                Damage = config.Damage,
                Description = config.Description,
                Hp = config.Hp,
                MoveSpeed = config.MoveSpeed,
                Name = config.Name,
                Range = config.Range,
                Type = config.Type
            };
            controller.Died += ZombieDied;
            controller.InitializeMoveAction(pos);
            _zombieList.Add(controller);
        }
    }

    //游戏结束
    private void Gameover(AttackableTargetController crystal)
    {
        //置灰屏幕
        GrayScreenEffect.enabled = true;
        //暂停游戏
        Time.timeScale = 0;

        // With timeScale at 0 the Update guard halts all wave and gun logic. The crosshairs hide
        // and the game-over layer shows.
        LeftCrosshair.gameObject.SetActive(false);
        RightCrosshair.gameObject.SetActive(false);
        GameoverLayer.gameObject.SetActive(true);
        // Save persists the history kill and wave values raised during play.
        SharedModel.Instance.Save();
    }

    /// <summary>
    /// Resets the shared session state and the local wave counters, restores the UI and the
    /// crystal, and destroys every tracked zombie.
    /// </summary>
    public void Initialize()
    {
        SharedModel.Instance.GameState = GameState.WaitForNextWave;
        if (SharedModel.Instance.SelectedGun == GunType.Unknown)
        {
            // Any Unknown gun selection is replaced with DesertEagle.
            SharedModel.Instance.SelectedGun = GunType.DesertEagle;
        }
        SharedModel.Instance.CurrentLevel = 1;
        SharedModel.Instance.CurrentWave = 1;
        SharedModel.Instance.CurrentKill = 0;
        _nextWaveCountDown = 0;
        _waveTimeline = 0;
        _zombieIndex = 0;

        LeftCrosshair.gameObject.SetActive(true);
        RightCrosshair.gameObject.SetActive(true);
        GameoverLayer.SetActive(false);
        GrayScreenEffect.enabled = false;
        _crystal.Reset();
        
        if (_zombieList.Count > 0)
        {
            for (var i = 0; i < _zombieList.Count; i++)
            {
                // Destroy takes effect at the end of the frame, and the list is cleared right
                // after, so no destroyed zombie stays tracked.
                Destroy(_zombieList[i].gameObject);
            }
        }
        _zombieList.Clear();
    }

    /// <summary>
    /// Died handler for spawned zombies: it stops tracking the zombie and counts the kill, raising
    /// HistoryKill when the session record is beaten.
    /// </summary>
    private void ZombieDied(AttackableTargetController zombie)
    {
        // Unsubscribing means a second Died raise from the same zombie no longer reaches this
        // handler.
        zombie.Died -= ZombieDied;
        _zombieList.Remove(zombie);
        SharedModel.Instance.CurrentKill++;
        if (SharedModel.Instance.CurrentKill > SharedModel.Instance.HistoryKill)
        {
            SharedModel.Instance.HistoryKill = SharedModel.Instance.CurrentKill;
        }
    }

    /// <summary>
    /// Ends the analytics session on pause and starts it again on resume, only on Android and
    /// iPhone. The ad agent gets pause and resume on every platform.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer)
            {
                FlurryAgent.Instance.onEndSession();
                FlurryAnalysisHelper.Instance.IsOnSession = false;
            }

            Supersonic.Agent.onPause();
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer)
            {
                FlurryAgent.Instance.onStartSession(FlurryAnalysisHelper.Instance.FLURRY_API);
                FlurryAnalysisHelper.Instance.IsOnSession = true;
            }

            Supersonic.Agent.onResume();
        }
    }
}
