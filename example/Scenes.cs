/*
 * Stands in for scene and prefab files: Register hands Host one builder for each scene name and
 * prefab path. Scene builders create their objects from nothing, and prefab builders add
 * components to the root they are given. Each builder creates GameObjects, adds components and
 * fills their public fields with placeholder clips, textures, particle systems and animator
 * controllers. A few helpers share the work. New places and parents objects, States turns (name,
 * length, next, behaviours) tuples into controllers, Clip makes clips of a set length, and Effect
 * adds particle systems. Program.Status and Player.Look find objects by the names used here, so
 * renaming one changes what they report or find.
 */
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Birthplace;
using Assets.Scripts.Controllers.Zombies;
using UnityEngine;
using UnityEngine.UI;
using UnityFramework.Utilites;
using UnityStandardAssets.ImageEffects;

namespace Example
{
    /// <summary>
    /// The host's part of loading: builds the objects each scene and prefab holds, as the engine
    /// would load them from the scene files, with blank placeholder art.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Eye height of the player; the crystal stands 9.89 units in front of them.
        /// </summary>
        public static readonly Vector3 EyePosition = new Vector3(0, 1.7f, 0);

        /// <summary>
        /// The scene names must match the strings passed to SceneManager.LoadScene. Program calls
        /// this before loading Splash.
        /// </summary>
        public static void Register()
        {
            Host.RegisterScene("Splash", Splash);
            Host.RegisterScene("GuideScene", Guide);
            Host.RegisterScene("birthplace", Birthplace);
            Host.RegisterScene("GameScene", Game);
            // Zombie types 1, 2, 3 and 5 are registered, and each lambda captures its own loop
            // variable. So Zombie_5 is built with type 5, which Zombie turns into a ranged zombie.
            foreach (var type in new[] { 1, 2, 3, 5 })
            {
                Host.Prefab("Prefabs/Zombies/Zombie_" + type, root => Zombie(root, type));
            }
            Host.Prefab("Prefabs/ZombieWeapon", root => root.AddComponent<ZombieWeaponObjectController>().HitScreenAudioClip = Clip("hitscreen", 0.5f));
            foreach (var name in new[] { "biaoxue_head", "biaoxue_body" })
            {
                Host.Prefab("Prefabs/" + name, root => root.AddComponent<ParticleSystem>());
            }
            foreach (var name in new[] { "xuedong_1", "xuedong_2" })
            {
                Host.Prefab("Prefabs/" + name, root => root.AddComponent<BulletHoleController>());
            }
            Host.Prefab("Prefabs/MessageBox", MessageBoxPrefab);
        }

        public static void Splash()
        {
            // The splash controller sits at the scene root, with its logo animator and tips text
            // as children.
            var splash = New("Splash", null, Vector3.zero).AddComponent<SplashSceneController>();
            splash.SplashAnimator = New("Logo", splash.transform, Vector3.zero).AddComponent<Animator>();
            // Both splash states are listed with no next state.
            splash.SplashAnimator.runtimeAnimatorController = States(("splash", 1f, null), ("splashout", 1.2f, null));
            splash.WaitingTips = New("WaitingTips", splash.transform, Vector3.zero).AddComponent<Text>();
            New("AeTracker", null, Vector3.zero).AddComponent<AeTracker>();
        }

        public static void Guide()
        {
            New("GuideScene", null, Vector3.zero).AddComponent<GuideSceneController>();
        }

        public static void Birthplace()
        {
            var main = New("birthplace", null, Vector3.zero);
            var controller = main.AddComponent<MainController>();
            // The camera sits on the same object as MainController.
            controller.MainCamera = main.AddComponent<Camera>();
            // A loaded scene holds the serialized empty string, never null.
            controller.CurrentScene = string.Empty;
            controller.PreviousScene = string.Empty;
        }

        public static void Game()
        {
            // The rig, Head and PositionCamera are all placed at EyePosition. Because New keeps
            // world positions, Head and PositionCamera end up at local zero under the rig.
            var rig = New("GameSceneCardboard", null, EyePosition);
            var head = New("Head", rig.transform, EyePosition);
            // The MainCamera tag lets Camera.main find this head.
            head.tag = "MainCamera";
            var cardboardHead = head.AddComponent<CardboardHead>();
            var headCamera = head.AddComponent<Camera>();
            // The aim ray starts at the head and follows its forward, so turning the head pose
            // turns the aim.
            var aim = head.AddComponent<AimController>();
            var positionCamera = New("PositionCamera", rig.transform, EyePosition);
            var gazeCamera = positionCamera.AddComponent<Camera>();
            positionCamera.AddComponent<AudioSource>();
            // Gaze input uses PositionCamera, not the head's own camera.
            New("EventSystem", null, Vector3.zero).AddComponent<GazeInputModule>().eventCamera = gazeCamera;

            var tips = New("DangerousTips", null, Vector3.zero);
            var splatters = New("GreenShitEffectsCanvas", tips.transform, Vector3.zero);
            foreach (var side in new[] { "L", "R" })
            {
                // Both splatter images start disabled. Status lists a side once its image is
                // enabled.
                New("greenshiteffect_2_" + side, splatters.transform, Vector3.zero).AddComponent<Image>().enabled = false;
            }

            var crystal = New("shuijing", null, new Vector3(0, 0, 9.89f)).AddComponent<CrystalController>();
            crystal.AudioSource = crystal.gameObject.AddComponent<AudioSource>();
            crystal.HurtSoundEffect = Clip("crystalhurt", 0.5f);
            crystal.DiedSoundEffect = Clip("crystalbomb", 1.5f);
            crystal.KeduTexture = new Texture2D(4, 4);
            // Status compares each mark's tint with this color to count the lit marks.
            crystal.BrokenColor = new Color(0.3f, 0.3f, 0.3f);
            crystal.HealthyColor = new Color(0, 1, 0);
            crystal.WarningColor = new Color(1, 1, 0);
            crystal.DangerousColor = new Color(1, 0, 0);
            // Nine marks are built, so Status reports lit marks out of 9.
            crystal.Kedu = new MeshRenderer[9];
            for (var i = 0; i < crystal.Kedu.Length; i++)
            {
                // Each mark is placed at the crystal's own position, (0, 0, 9.89).
                crystal.Kedu[i] = New("Kedu_" + i, crystal.transform, crystal.transform.position).AddComponent<MeshRenderer>();
            }
            crystal.PreBombEffect = Effect("PreBomb", crystal.transform);
            crystal.BombEffect = Effect("Bomb", crystal.transform);
            crystal.BeAttackedEffect = Effect("BeAttacked", crystal.transform);
            crystal.Body = New("Body", crystal.transform, crystal.transform.position);
            // The two tips are parented to DangerousTips, not to the crystal.
            crystal.DangerousTips = new[] { Tip("TipLeft", tips.transform), Tip("TipRight", tips.transform) };

            var scene = New("GameScene", null, Vector3.zero);
            var game = scene.AddComponent<GameSceneController>();
            game.LeftCrosshair = Crosshair("LeftCrosshair", scene.transform);
            game.RightCrosshair = Crosshair("RightCrosshair", scene.transform);
            game.ShootPosition = New("ShootPosition", scene.transform, EyePosition).transform;
            // Grayscale goes on the head. Status reports its enabled flag as "gray".
            game.GrayScreenEffect = head.AddComponent<Grayscale>();
            game.ZombieParentTransform = New("Zombies", scene.transform, Vector3.zero).transform;
            // Places names these CrawlOut1 and CrawlOut2, at world positions 6 units ahead and 1.8
            // below the ground.
            game.ZombieCrawlOutPlaces = Places("CrawlOut", scene.transform, new Vector3(-2, -1.8f, 6), new Vector3(2, -1.8f, 6));
            game.ZombieJumpOutPlaces = Places("JumpOut", scene.transform, new Vector3(-6, 8, 20), new Vector3(6, 8, 20));
            game.ZombieWalkOutPlaces = Places("WalkOut", scene.transform, new Vector3(-5, 0, 22), new Vector3(0, 0, 24), new Vector3(5, 0, 22));
            game.ZombieRangedBirthPlaces = Places("RangedOut", scene.transform, new Vector3(0, 0, 16));
            // Both music clips are 60 seconds long, which is 6000 samples at 100 Hz.
            game.BattleBackground = Clip("battle", 60);
            game.RestBackground = Clip("rest", 60);
            game.BackgroundAudioSource = New("Music", scene.transform, Vector3.zero).AddComponent<AudioSource>();
            // Both guns stand at eye height and share the head's AimController.
            Gun("DesertEagle", GunType.DesertEagle, scene.transform, aim);
            Gun("Ak47", GunType.Ak47, scene.transform, aim);
            // The layer is returned inactive. Status prints the game-over line only once it is
            // active.
            game.GameoverLayer = GameoverLayer(scene.transform, cardboardHead, gazeCamera);

            New("Billboard", scene.transform, new Vector3(0, 3, 12)).AddComponent<LockBillboard>().Camera = headCamera;
            var exit = New("ExitSign", scene.transform, new Vector3(-8, 3, 12));
            exit.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/Texture"));
            var exitTexture = exit.AddComponent<ExitTextureController>();
            exitTexture.ExitTexture_01 = new Texture2D(4, 4);
            exitTexture.ExitTexture_02 = new Texture2D(4, 4);
            New("SelectGun", scene.transform, Vector3.zero).AddComponent<SelectGun>().SelectUi = New("SelectUi", scene.transform, Vector3.zero).AddComponent<Image>();
            var scaler = New("Canvas", scene.transform, Vector3.zero).AddComponent<CanvasScaler>();
            scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            // The canvas is scaled against a 1280 by 720 reference, matching width or height.
            scaler.referenceResolution = new Vector2(1280, 720);
        }

        /// <summary>
        /// The game-over layer: the display canvas with both eyes' crosshairs and buttons, and the
        /// hidden canvas that the gaze hits, 10 units ahead at a scale of 0.01. The left eye's
        /// buttons stand where the gaze must rest for them, so "look Left/Play" finds Play.
        /// </summary>
        private static GameObject GameoverLayer(Transform parent, CardboardHead head, Camera gazeCamera)
        {
            var layer = New("GameoverLayer", parent, Vector3.zero);
            // The layer is built inactive, so none of its children show until it is activated.
            layer.SetActive(false);
            var gameover = layer.AddComponent<GameoverController>();
            gameover.Head = head;
            gameover.PositionCamera = gazeCamera;
            layer.AddComponent<HiddenTrackingController>().GameoverController = gameover;

            // The x offset of 3.2 cancels the left panel's offset. At a scale of 0.01, Left's
            // local (-320, 170) becomes (-3.2, 1.7), so Left/Play sits at world (0, 1.7, 10),
            // straight ahead of the eye.
            var display = New("DisplayCanvas", layer.transform, new Vector3(3.2f, 0, 10));
            display.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            foreach (var side in new[] { "CrosshairLeft", "CrosshairRight" })
            {
                // Both crosshairs sit at the display's origin, world (3.2, 0, 10).
                var crosshair = Ui(side, display.transform, Vector2.zero, Vector2.zero);
                Ui("Normal", crosshair.transform, Vector2.zero, new Vector2(32, 32)).AddComponent<Image>();
                Ui("Loading", crosshair.transform, Vector2.zero, new Vector2(32, 32)).AddComponent<Image>();
            }
            foreach (var eye in new[] { ("Left", -320f), ("Right", 320f) })
            {
                var panel = Ui(eye.Item1, display.transform, new Vector2(eye.Item2, 170), Vector2.zero);
                Ui("Play", panel.transform, Vector2.zero, new Vector2(240, 100)).AddComponent<Image>();
                // Quit is 150 units below Play, so Left/Quit sits at world (0, 0.2, 10).
                Ui("Quit", panel.transform, new Vector2(0, -150), new Vector2(240, 100)).AddComponent<Image>();
            }

            var hidden = New("HiddenCanvas", layer.transform, new Vector3(0, 0, 10));
            hidden.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            // At a scale of 0.01 the collider is 40 by 40 world units around (0, 0, 10), so any
            // gaze within 20 units of straight ahead hits it.
            hidden.AddComponent<BoxCollider>().size = new Vector3(4000, 4000, 1);
            return layer;
        }

        private static void Zombie(GameObject root, int type)
        {
            AttackableTargetController target;
            // Type 5 gets the ranged controller, and every other type gets the melee one.
            if (type == 5)
            {
                var ranged = root.AddComponent<RangedZombieActionController>();
                ranged.EnterSoundEffect = Clip("enter", 1);
                ranged.BleedingParticleSystem = Effect("Bleeding", root.transform);
                target = ranged;
            }
            else
            {
                var melee = root.AddComponent<ZombieActionController>();
                melee.EnterSoundEffect = Clip("enter", 1);
                melee.WalkSoundEffect = Clip("walk", 1);
                melee.AngrySoundEffect = Clip("angry", 1);
                melee.BleedingParticleSystem = Effect("Bleeding", root.transform);
                // Melee types other than 2 get a NavMeshAgent that stops 1.8 units short of its
                // goal.
                if (type != 2)
                {
                    melee.NavMeshAgent = root.AddComponent<NavMeshAgent>();
                    melee.NavMeshAgent.stoppingDistance = 1.8f;
                }
                target = melee;
            }
            target.AudioSource = root.AddComponent<AudioSource>();
            target.Animator = root.AddComponent<Animator>();
            target.HurtSoundEffect = Clip("hurt", 0.5f);
            target.DiedSoundEffect = Clip("died", 1);
            // The body capsule is 1.4 high around 0.9, spanning 0.2 to 1.6. The head capsule
            // centers at 1.7, the eye height, so a level gaze at a zombie on the same ground meets
            // the head.
            Part("Body", root.transform, target, false, new Vector3(0, 0.9f, 0), 0.3f, 1.4f);
            Part("Head", root.transform, target, true, new Vector3(0, 1.7f, 0), 0.15f, 0.3f);

            // The (string)null casts give the shared tuples the four-element type that the first
            // States overload takes.
            var walk = ("walk", 1f, (string)null, new StateMachineBehaviour[] { new OnMoveStart() });
            var hit = ("hit", 0.4f, "walk", new StateMachineBehaviour[] { new HitComplete() });
            var attack = ("Attack", 1.5f, "walk", new StateMachineBehaviour[0]);
            var death1 = ("death1", 2f, (string)null, new StateMachineBehaviour[0]);
            var death2 = ("death2", 2f, (string)null, new StateMachineBehaviour[0]);
            switch (type)
            {
                case 2:
                    // Type 2 runs jump (1.5 s), then fall, which has no next state. From Down it
                    // runs standup and then walk.
                    target.Animator.runtimeAnimatorController = States(
                        ("jump", 1.5f, "fall", new StateMachineBehaviour[] { new RockstarStart() }),
                        ("fall", 10f, null, new StateMachineBehaviour[] { new RockstarIdle() }),
                        ("Down", 1f, "standup", new StateMachineBehaviour[0]),
                        ("standup", 1f, "walk", new StateMachineBehaviour[] { new RockstarStandUpEnd() }),
                        walk, hit, attack, death1, death2);
                    break;
                case 3:
                    target.Animator.runtimeAnimatorController = States(
                        ("crawl", 2f, "idle", new StateMachineBehaviour[] { new ZombieGirlCrawl() }),
                        ("idle", 1f, "walk", new StateMachineBehaviour[] { new ZombieGirlIdleEnd() }),
                        walk, hit, attack, death1, death2);
                    break;
                case 5:
                    // The ranged zombie has no walk state; its enter, attack and hit states all
                    // return to idle.
                    target.Animator.runtimeAnimatorController = States(
                        ("enter", 1f, "idle", new StateMachineBehaviour[0]),
                        ("idle", 1f, null, new StateMachineBehaviour[0]),
                        ("Attack", 1f, "idle", new StateMachineBehaviour[] { new RangedZombieAttack() }),
                        ("hit", 0.4f, "idle", new StateMachineBehaviour[0]),
                        death1, death2);
                    break;
                default:
                    // Types 1 and 3 share the walk, hit, attack and death states. Type 1 starts
                    // with enter, which leads into walk.
                    target.Animator.runtimeAnimatorController = States(
                        ("enter", 1f, "walk", new StateMachineBehaviour[0]),
                        walk, hit, attack, death1, death2);
                    break;
            }
        }

        private static void MessageBoxPrefab(GameObject root)
        {
            var box = root.AddComponent<MessageBox>();
            // The RectTransform is added to the root itself, not to a child.
            box.RectTransform = root.AddComponent<RectTransform>();
            box.Background = New("Background", root.transform, Vector3.zero).AddComponent<Image>();
            box.Message = New("Message", root.transform, Vector3.zero).AddComponent<Text>();
        }

        private static void Gun(string name, GunType type, Transform parent, AimController aim)
        {
            var gun = New(name, parent, EyePosition).AddComponent<GunController>();
            gun.Type = type;
            gun.AimSystem = aim;
            gun.AudioSource = gun.gameObject.AddComponent<AudioSource>();
            gun.FireSoundEffect = Clip("fire", 0.3f);
            gun.MaginSoundEffect = Clip("magin", 0.5f);
            gun.MagoutSoundEffect = Clip("magout", 0.5f);
            gun.Animator = gun.gameObject.AddComponent<Animator>();
            // Fire (0.15 s) and reload (2 s) both return to idle.
            gun.Animator.runtimeAnimatorController = States(("idle", 1f, null), ("fire", 0.15f, "idle"), ("reload", 2f, "idle"));
            gun.FireParticle = Effect("Fire", gun.transform);
            gun.BulletUnloadParticle = new[] { Effect("Shell1", gun.transform), Effect("Shell2", gun.transform) };
        }

        private static CrosshairController Crosshair(string name, Transform parent)
        {
            var crosshair = New(name, parent, Vector3.zero).AddComponent<CrosshairController>();
            crosshair.Animator = crosshair.gameObject.AddComponent<Animator>();
            // Shoot (0.2 s) returns to idle, and CrosshairController.Shoot replays it from its
            // start.
            crosshair.Animator.runtimeAnimatorController = States(("idle", 1f, null), ("shoot", 0.2f, "idle"));
            return crosshair;
        }

        private static Animator Tip(string name, Transform parent)
        {
            var tip = New(name, parent, Vector3.zero);
            tip.AddComponent<Image>();
            var animator = tip.AddComponent<Animator>();
            animator.runtimeAnimatorController = States(("blink", 1f, null));
            return animator;
        }

        private static void Part(string name, Transform parent, AttackableTargetController target, bool isHead, Vector3 center, float radius, float height)
        {
            // The part is placed at the root's position, so the capsule center acts as a height
            // above the zombie's feet.
            var part = New(name, parent, parent.position);
            var collider = part.AddComponent<CapsuleCollider>();
            collider.center = center;
            collider.radius = radius;
            collider.height = height;
            var controller = part.AddComponent<AttackablePartController>();
            controller.Target = target;
            controller.IsHead = isHead;
        }

        private static System.Collections.Generic.List<Transform> Places(string name, Transform parent, params Vector3[] positions)
        {
            var places = new System.Collections.Generic.List<Transform>();
            for (var i = 0; i < positions.Length; i++)
            {
                // Names are numbered from 1, so three positions give WalkOut1, WalkOut2 and
                // WalkOut3.
                places.Add(New(name + (i + 1), parent, positions[i]).transform);
            }
            return places;
        }

        private static RuntimeAnimatorController States(params (string Name, float Length, string Next, StateMachineBehaviour[] Behaviours)[] states)
        {
            var controller = new RuntimeAnimatorController();
            foreach (var state in states)
            {
                // Each tuple adds one state, in the order given.
                controller.AddState(state.Name, state.Length, state.Next, state.Behaviours);
            }
            return controller;
        }

        private static RuntimeAnimatorController States(params (string Name, float Length, string Next)[] states)
        {
            // Each state gets an empty behaviour array, so ("idle", 1f, null) becomes ("idle", 1f,
            // null, []).
            return States(states.Select(s => (s.Name, s.Length, s.Next, new StateMachineBehaviour[0])).ToArray());
        }

        private static ParticleSystem Effect(string name, Transform parent)
        {
            // The effect is created at its parent's position.
            return New(name, parent, parent.position).AddComponent<ParticleSystem>();
        }

        private static AudioClip Clip(string name, float seconds)
        {
            // The clips are mono at 100 samples per second, so the sample count equals seconds ×
            // 100, truncated. For example, 0.5 s gives 50 samples.
            return AudioClip.Create(name, (int)(seconds * 100), 1, 100, false);
        }

        private static GameObject Ui(string name, Transform parent, Vector2 localPosition, Vector2 size)
        {
            var ui = New(name, parent, Vector3.zero);
            var rect = ui.AddComponent<RectTransform>();
            rect.localPosition = localPosition;
            // Parenting keeps world scale, so under the 0.01 canvas the local scale would not be
            // one. Resetting it lets the canvas scale apply to the element.
            rect.localScale = Vector3.one;
            rect.sizeDelta = size;
            return ui;
        }

        private static GameObject New(string name, Transform parent, Vector3 position)
        {
            var gameObject = new GameObject(name);
            gameObject.transform.position = position;
            // The parent is set after the position, and this setter keeps the world position. So
            // the positions passed in are world positions, not offsets from the parent.
            gameObject.transform.parent = parent;
            return gameObject;
        }
    }
}
