using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Tests.Integration.MatchResults.Deathmatch;
using Assets.Tests.Integration.Weapon;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Host
{
    /// <summary>
    /// The scenes the developers built around single components: the debug weapon spawners, the
    /// integration tests (run as Unity's test runner would, each in a scene of its own, their results
    /// read from IntegrationTest.Results) and the scene and art helpers. Each is built as blank
    /// placeholders and loaded beside the running game once its level has started, since the
    /// components use the game's services (Locator, ResourceDumpMB, GameManager). Where the editor's
    /// physics would send a trigger message, the host sends it.
    /// </summary>
    public static class TestScenes
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
        {
            { "DebugCreateWeapon", DebugCreateWeapon },
            { "TestCreateEveryWeapon", TestCreateEveryWeapon },
            { "TestPickupEveryWeapon", TestPickupEveryWeapon },
            { "CallsCameraFadeIn", () => Test<CallsCameraFadeIn>() },
            { "CallsCameraFadeOut", () => Test<CallsCameraFadeOut>() },
            { "CallsComplete", () => Test<CallsComplete>() },
            { "CallsViewShow", () => Test<CallsViewShow>() },
            { "CharacterMoveTo_Winner", () => Test<CharacterMoveTo_Winner>().MainPlayersCount = 2 },
            { "CharacterMoveTo_Loser", () => Test<CharacterMoveTo_Loser>().MainPlayersCount = 2 },
            { "WinnerCharacterMoveTo", () => Test<WinnerCharacterMoveTo>().WinnerKillCount = new[] { 3, 1 } },
            { "ViewObjectExists", () => Test<ViewObjectExists>() },
            { "FeatherArrangementManualTest", FeatherArrangement },
            { "LoadBase", () => Test<LoadBase>() },
            { "TimedLogoScene", TimedLogoScene },
            { "IntroCameraSelector", () => Test<IntroCameraSelector>() },
            { "Rotate", () => Placeholders.Set(Test<Rotate>(), "_speed", new Vector3(0f, 90f, 0f)) },
            { "TiltWindow", () => Test<TiltWindow>() },
            { "CausticShadow", CausticShadow },
            { "CameraTargetLerpAnimateController", CameraTargetLerp },
            { "DevlogIntroAnimationController", DevlogIntro },
            { "SkinnedMeshUpdater", SkinnedMeshUpdater },
            { "ItemsController", ItemsController },
            { "LogoContoller", Logo },
            { "logo_cooldownEATrailer", () => Test<logo_cooldownEATrailer>().SwordyLogo.AddComponent<MeshRenderer>() },
            { "LogoBloodController", LogoBlood },
            { "MouseInputController", () => Test<MouseInputController>() },
            { "ApplicationManager", () => Test<ApplicationManager>() },
            { "ResolutionAndroid", () => Test<ResolutionAndroid>() },
            { "PlayVideo", PlayVideo },
            { "MeshSwapTest", () => Test<MeshSwapTest>() },
            { "MenuView", MainMenu },
        };

        /// <summary>
        /// Starts the game (HostGame.Start must have run) and loads the scene beside it once the
        /// level has started.
        /// </summary>
        public static void Start(string name)
        {
            if (!Scenes.ContainsKey(name))
            {
                throw new ArgumentException("unknown scene " + name + "; scenes: " + string.Join(", ", Scenes.Keys));
            }
            foreach (var scene in Scenes)
            {
                var build = scene.Value;
                var sceneName = scene.Key;
                Engine.RegisterScene(sceneName, () =>
                {
                    build();
                    Console.WriteLine("host: scene " + sceneName + " loaded");
                });
            }
            for (int frame = 0; frame < 600 && GameManager.Instance.MyLevelManager == null; frame++)
            {
                HostGame.Run(1);
            }
            IDisposable started = null;
            started = GameManager.Instance.MyLevelManager.WhenLevelStarted.Subscribe(x =>
            {
                started.Dispose();
                SceneManager.LoadScene(name, LoadSceneMode.Additive);
            });
        }

        static T Test<T>() where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            return (T)Placeholders.Add(go, typeof(T));
        }

        /// <summary>
        /// The manual feather test with three lives of 5, 0 and 6 kills. The host prints each
        /// feather as it is arranged: its ring (radius) and its angle.
        /// </summary>
        static void FeatherArrangement()
        {
            Test<FeatherArrangementManualTest>().KillCountPerLife = new[] { 5, 0, 6 };
            var shown = new HashSet<Transform>();
            Locator.UnityEvents.WhenUpdate.Subscribe(x =>
            {
                var container = GameObject.Find("FeatherContainer");
                if (container == null)
                {
                    return;
                }
                foreach (Transform feather in container.transform)
                {
                    if (shown.Add(feather))
                    {
                        var radius = feather.GetComponent<Assets.Components.Objects.Feather.FeatherViewRefMB>().Visual.localPosition.y;
                        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "host: {0} arranged in the ring of radius {1:0.0} at {2:0.#} degrees", feather.name, radius, feather.localEulerAngles.z));
                    }
                }
            });
        }

        /// <summary>
        /// The logo scene: its loading object, and Base (build index 0) to load after two seconds.
        /// </summary>
        static void TimedLogoScene()
        {
            var logo = Test<TimedLogoScene>();
            logo.Time = 2f;
            logo.SceneToLoad = 0;
            logo.LoadingObject.SetActive(false);
        }

        /// <summary>
        /// A floating object under the weather's sun, with its two caustic spot lights.
        /// </summary>
        static void CausticShadow()
        {
            var shadow = Test<CausticShadow>();
            shadow.ParentObject.position = new Vector3(0f, 2f, 0f);
            shadow.Offset = 0.5f;
            shadow.DualCausticOffset = 1f;
            shadow.Light = null;
        }

        static void CameraTargetLerp()
        {
            var lerp = Test<CameraTargetLerpAnimateController>();
            lerp.AnimationTime = 1f;
            lerp.PositionEnd.position = new Vector3(0f, 0f, 10f);
            lerp.LookTarget.position = new Vector3(0f, 0f, 20f);
            lerp.EaseOutCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        }

        static void DevlogIntro()
        {
            var intro = Test<DevlogIntroAnimationController>();
            intro.animationTime = 1f;
            intro.cameraTarget2.position = new Vector3(0f, 0f, 10f);
            intro.cameraLookAt.position = new Vector3(0f, 0f, 20f);
            intro.EaseOutCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            intro.EaseInCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            intro.Subtitle.gameObject.AddComponent<MeshRenderer>();
        }

        /// <summary>
        /// A rig of two bones with its skinned mesh, and a renderer of another mesh skinned to bones
        /// of the same names.
        /// </summary>
        static GameObject Rig(string name, out SkinnedMeshRenderer skinned)
        {
            var rig = new GameObject(name);
            var hips = Placeholders.Child(rig.transform, "Hips");
            var spine = Placeholders.Child(hips.transform, "Spine");
            skinned = Placeholders.Child(rig.transform, "Body").AddComponent<SkinnedMeshRenderer>();
            skinned.sharedMesh = new Mesh { name = name + "Mesh" };
            skinned.rootBone = hips.transform;
            skinned.bones = new[] { hips.transform, spine.transform };
            return rig;
        }

        static void SkinnedMeshUpdater()
        {
            SkinnedMeshRenderer original;
            var rig = Rig("Character", out _);
            Rig("Original", out original);
            original.bones = new[] { original.bones[1], original.bones[0] };
            Placeholders.Set(rig.AddComponent<SkinnedMeshUpdater>(), "original", original);
        }

        static void ItemsController()
        {
            SkinnedMeshRenderer body, hat;
            var rig = Rig("Character", out body);
            rig.AddComponent<ItemsController>().newItem = Engine.Prefab("Hat", go => Rig("Hat", out hat).transform.SetParent(go.transform));
        }

        /// <summary>
        /// The logo with its heated material, its particles and lights, and a bloom on the main camera.
        /// </summary>
        static void Logo()
        {
            if (Camera.main.GetComponent<Bloom>() == null)
            {
                Camera.main.gameObject.AddComponent<Bloom>();
            }
            var go = new GameObject("Logo");
            var logo = go.AddComponent<LogoContoller>();
            Placeholders.Fill(logo);
            logo.SwordyLogo.AddComponent<MeshRenderer>();
            go.AddComponent<MouseTriggerLogoFire>();
        }

        static void LogoBlood()
        {
            var blood = Test<LogoBloodController>();
            blood.Splatter.gameObject.AddComponent<Projector>().material = new Material((Shader)null);
        }

        static void PlayVideo()
        {
            var video = new GameObject("PlayVideo");
            video.AddComponent<MeshRenderer>().material.mainTexture = new MovieTexture();
            Placeholders.Add<PlayVideo>(video);
        }

        /// <summary>
        /// The legacy main menu: its panels holding their buttons (the audio panel its sliders, the
        /// graphics panel the shadows toggle), each wired to the view's handler as the editor would,
        /// on the scene's event system. The host prints each stream the view raises and the element
        /// it selects.
        /// </summary>
        static void MainMenu()
        {
            var view = new GameObject("MenuView").AddComponent<MenuView>();
            view.MyEventSystem = EventSystem.current;
            Placeholders.Fill(view);
            MenuScene.Button(view.MainPanel.transform, "MenuPlay", view.HandlePlayPressed);
            MenuScene.Button(view.MainPanel.transform, "MenuOptions", view.HandleOptionsPressed);
            MenuScene.Button(view.MainPanel.transform, "MenuLevel", view.HandleOnLevelPressed);
            MenuScene.Button(view.MainPanel.transform, "MenuControls", view.HandleOnControlSettingsPressed);
            MenuScene.Button(view.MainPanel.transform, "MenuAudio", view.HandleOnAudioSettingsPressed);
            MenuScene.Button(view.MainPanel.transform, "MenuGraphics", view.HandleOnGraphicsSettingsPressed);
            MenuScene.Button(view.MainPanel.transform, "MenuAbout", view.HandleOnAboutPressed);
            MenuScene.Button(view.MainPanel.transform, "MenuWeb", view.HandleWebPressed);
            MenuScene.Button(view.MainPanel.transform, "MenuNewsletter", view.HandleOnNewsletterPressed);
            MenuScene.Button(view.MainPanel.transform, "MenuTwitter", view.HandleOnTwitterPressed);
            MenuScene.Button(view.MainPanel.transform, "MenuResume", view.HandleOnResumePressed);
            MenuScene.Button(view.MainPanel.transform, "MenuExit", view.HandleExitPressed);
            MenuScene.Slider(view.AudioPanel.transform, "MenuVolumeMaster", view.HandleSetAudioMaster);
            MenuScene.Slider(view.AudioPanel.transform, "MenuVolumeMusic", view.HandleSetAudioMusic);
            MenuScene.Slider(view.AudioPanel.transform, "MenuVolumeSfx", view.HandleSetAudioSfx);
            MenuScene.Slider(view.AudioPanel.transform, "MenuVolumeAmbient", view.HandleSetAudioAmbient);
            MenuScene.Slider(view.AudioPanel.transform, "MenuVolumeUi", view.HandleSetAudioUi);
            var shadows = view.Graphics.GetComponentInChildren<Toggle>();
            shadows.name = "MenuShadows";
            shadows.transform.SetParent(view.GraphicsPanel.transform, false);
            shadows.gameObject.AddComponent<GS_Selectable>();
            foreach (var panel in new[] { view.ControlPanel, view.LevelSelectPanel, view.AudioPanel, view.GraphicsPanel, view.AboutPanel })
            {
                MenuScene.Button(panel.transform, "MenuBack", view.HandleOnBackPressed);
            }

            Print(view.WhenPlayPressed, "WhenPlayPressed");
            Print(view.WhenOptionsPressed, "WhenOptionsPressed");
            Print(view.WhenExitPressed, "WhenExitPressed");
            Print(view.WhenWebPressed, "WhenWebPressed");
            Print(view.WhenNewsletterPressed, "WhenNewsletterPressed");
            Print(view.WhenTwitterPressed, "WhenTwitterPressed");
            Print(view.WhenSetVolumeMaster, "WhenSetVolumeMaster");
            Print(view.WhenSetVolumeMusic, "WhenSetVolumeMusic");
            Print(view.WhenSetVolumeSfx, "WhenSetVolumeSfx");
            Print(view.WhenSetVolumeAmbient, "WhenSetVolumeAmbient");
            Print(view.WhenSetVolumeUi, "WhenSetVolumeUi");
            Print(view.Graphics.WhenShadowsEnabled, "Graphics.WhenShadowsEnabled");
            GameObject selected = null;
            IDisposable sub = null;
            sub = Locator.UnityEvents.WhenUpdate.Subscribe(x =>
            {
                if (view == null)
                {
                    sub.Dispose();
                }
                else if (view.MyEventSystem.currentSelectedGameObject != selected)
                {
                    selected = view.MyEventSystem.currentSelectedGameObject;
                    Console.WriteLine("host: MenuView selects " + (selected == null ? "nothing" : selected.transform.parent.name + "/" + selected.name));
                }
            });
        }

        static void Print<T>(IObservable<T> stream, string name)
        {
            stream.Subscribe(x => Console.WriteLine("host: MenuView " + name + (x is Unit ? "" : " " + x)));
        }

        static void DebugCreateWeapon()
        {
            var spawner = new GameObject("DebugCreateWeapon").AddComponent<DebugCreateWeapon>();
            spawner.WeaponsRef = ResourceDumpMB.Instance.WeaponResources;
            spawner.MaterialsRef = ResourceDumpMB.Instance.MaterialResources;
            spawner.Type = ItemType.Sword;
        }

        static DebugCreateEveryWeapon EveryWeapon(Transform parent)
        {
            var factory = Placeholders.Child(parent, "WeaponFactory").AddComponent<DebugCreateEveryWeapon>();
            factory.WeaponsRef = ResourceDumpMB.Instance.WeaponResources;
            factory.MaterialsRef = ResourceDumpMB.Instance.MaterialResources;
            return factory;
        }

        /// <summary>
        /// The test, its success trigger under the spot where the weapons appear, and the factory.
        /// Each weapon falls into the trigger on the fixed step after it appears.
        /// </summary>
        static void TestCreateEveryWeapon()
        {
            var root = new GameObject("TestCreateEveryWeapon");
            var trigger = Placeholders.Child(root.transform, "SuccessTrigger", typeof(BoxCollider), typeof(TriggerController));
            trigger.GetComponent<BoxCollider>().isTrigger = true;
            var test = root.AddComponent<TestCreateEveryWeapon>();
            test.SuccessTrigger = trigger.GetComponent<TriggerController>();
            test.WeaponFac = EveryWeapon(root.transform);
            Fall(root, weapon => trigger.SendMessage("OnTriggerEnter", weapon.GetComponentInChildren<Collider>()));
        }

        /// <summary>
        /// The test, its factory and the template character: a mock character with a hold point and
        /// a collider on the character interaction layer. Each weapon falls onto the current copy,
        /// whose collider enters the weapon's pickup trigger.
        /// </summary>
        static void TestPickupEveryWeapon()
        {
            var root = new GameObject("TestPickupEveryWeapon");
            var test = root.AddComponent<TestPickupEveryWeapon>();
            test.WeaponFac = EveryWeapon(root.transform);

            var character = new GameObject("Character");
            character.layer = GameConfig.CharacterInteractionLayer;
            character.AddComponent<CapsuleCollider>();
            var mock = Placeholders.Add<MockCharacterController>(character);
            mock.MyRigidbodyRef = character.AddComponent<Rigidbody>();
            var pickup = Placeholders.Add<DebugPickupItem>(character);
            pickup.MockCharacter = mock;
            test.MockCharacterRef = character;

            Fall(root, weapon =>
            {
                var copy = UnityEngine.Object.FindObjectsOfType<DebugPickupItem>().First();
                weapon.PickupTrigger.SendMessage("OnTriggerEnter", copy.GetComponent<Collider>());
            });
        }

        /// <summary>
        /// Plays the physics of a weapon test: each weapon that appears while the test object lives
        /// lands on the fixed step after it appears; fists (a joining player's, which the test's
        /// factory never makes) fall nowhere.
        /// </summary>
        static void Fall(GameObject test, Action<UsableItemViewRefMB> land)
        {
            var before = new HashSet<UsableItemViewRefMB>(UnityEngine.Object.FindObjectsOfType<UsableItemViewRefMB>());
            IDisposable sub = null;
            sub = Locator.UnityEvents.WhenFixedUpdate.Subscribe(x =>
            {
                if (test == null)
                {
                    sub.Dispose();
                    return;
                }
                foreach (var weapon in UnityEngine.Object.FindObjectsOfType<UsableItemViewRefMB>())
                {
                    if (weapon.ItemType != ItemType.Fist && before.Add(weapon))
                    {
                        land(weapon);
                        return;
                    }
                }
            });
        }
    }
}
