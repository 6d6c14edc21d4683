using System;
using System.Reflection;
using Assets.Components.System.Match;
using Foundation.Databinding.View;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// The menus of the "Base" scene and their prefabs as the editor laid them out: the system
    /// menu's panels holding their elements (pad-selectable, with the listeners the scene wires to
    /// the view's handlers), the pause menu, the dev console, the resolution option and the
    /// results podium. Called once the canvas and the registry's prefabs exist.
    /// </summary>
    public static class MenuScene
    {
        /// <summary>Group sizes the results podium has spots for (PlacementWinners[n] holds n).</summary>
        const int PodiumSizes = 9;

        public static void Build(SwordyCanvas canvas, ResourceDumpMB dump)
        {
            SystemMenu(Placeholders.Get<SystemMenuView>(canvas, "_systemMenuView"));
            // The end-of-match menu is hidden until a match ends.
            Placeholders.Get<EndOfMatchMenuView>(canvas, "_endOfMatchMenuView").gameObject.SetActive(false);

            dump.PauseMenuPrefab = PauseMenu();
            dump.DevConsoleDevMenuCameraPrefab = DevConsole();
            dump.ResolutionOptionPrefab = Engine.Prefab("ResolutionOptionPrefab", go =>
            {
                var option = Selectable<Button>(go);
                Placeholders.Set(go.AddComponent<ResolutionOption>(), "_button", option);
                Placeholders.Set(go.GetComponent<ResolutionOption>(), "_label", Ui<Text>(go.transform, "Label"));
            }).GetComponent<ResolutionOption>();
            dump.DeathmatchResultsPrefab = Engine.Prefab("DeathmatchResultsPrefab", go =>
            {
                var view = go.AddComponent<MatchResultsViewRefMB>();
                view.CameraLocationRef = Placeholders.Child(go.transform, "CameraLocation").transform;
                view.CameraLocationRef.localPosition = new Vector3(0f, 3f, -8f);
                view.PlacementWinnersRef = Podium(go.transform, "Winners", 0f);
                view.PlacementLosersRef = Podium(go.transform, "Losers", -3f);
            }).GetComponent<MatchResultsViewRefMB>();
        }

        /// <summary>
        /// Each panel holds its elements; the Settings panel has the audio sliders, the shadows
        /// toggle and the resolution button, the Resolutions panel the option list and Back.
        /// </summary>
        static void SystemMenu(SystemMenuView view)
        {
            var main = Placeholders.Get<GS_Panel>(view, "_panelMain").transform;
            foreach (var name in new[] { "_buttonLeft", "_buttonSettings", "_buttonHowToPlay", "_buttonHelpSwordy", "_buttonCredits", "_buttonQuit", "_buttonRight" })
            {
                Placeholders.Get<Component>(view, name).transform.SetParent(main, false);
            }

            var settings = Placeholders.Get<GS_Panel>(view, "_panelSettings").transform;
            Slider(settings, "AudioMaster", view.HandleSetAudioMaster);
            Slider(settings, "AudioMusic", view.HandleSetAudioMusic);
            Slider(settings, "AudioSfx", view.HandleSetAudioSfx);
            Slider(settings, "AudioUi", view.HandleSetAudioUi);
            var shadows = Placeholders.Get<Toggle>(view.GraphicsSettings, "_shadowsToggle");
            shadows.transform.SetParent(settings, false);
            shadows.gameObject.AddComponent<GS_Selectable>();
            Button(settings, "Resolution", view.ShowResolutionPanel);

            var resolutions = Placeholders.Get<GS_Panel>(view, "_panelResolutions").transform;
            view.ResolutionSettings.transform.SetParent(resolutions, false);
            Button(resolutions, "ResolutionBack", view.HandleResolutionPanelBack);

            var howToPlay = Placeholders.Get<PanelHowToPlay>(view, "_panelHowToPlayController");
            howToPlay.transform.SetParent(Placeholders.Get<GS_Panel>(view, "_panelHowToPlay").transform, false);
            var pages = new GameObject[3];
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i] = Placeholders.Child(howToPlay.transform, "Page" + (i + 1));
            }
            Placeholders.Set(howToPlay, "_pages", pages);

            var involved = Placeholders.Get<GS_Panel>(view, "_panelGetInvolved").transform;
            foreach (var name in new[] { "_buttonWebsite", "_buttonDevblog", "_buttonNewsletter", "_buttonTwitter", "_buttonBugs", "_buttonForum" })
            {
                Pad(Placeholders.Get<Button>(view, name), involved);
            }
            Placeholders.Get<PanelCredits>(view, "_panelCreditsController").transform.SetParent(Placeholders.Get<GS_Panel>(view, "_panelCredits").transform, false);
            Pad(Placeholders.Get<Button>(view, "_buttonExit"), Placeholders.Get<GS_Panel>(view, "_panelQuit").transform);

            // Shown by its countdown; its confirm and cancel are plain pad-submitted buttons.
            var keep = Placeholders.Get<PanelKeepSettings>(view, "_panelKeepSettingsController");
            foreach (var name in new[] { "_confirm", "_cancel" })
            {
                Object.DestroyImmediate(Placeholders.Get<GS_Selectable>(keep, name).gameObject);
                var button = Ui<Button>(keep.transform, name == "_confirm" ? "Confirm" : "Cancel");
                Placeholders.Set(keep, name, button.gameObject.AddComponent<GS_Selectable>());
            }
            keep.gameObject.SetActive(false);
        }

        /// <summary>
        /// The pause overlay: its camera, and the canvas holding Resume, Restart and Map.
        /// </summary>
        static PauseMenuView PauseMenu()
        {
            return Engine.Prefab("PauseMenuPrefab", go =>
            {
                var view = go.AddComponent<PauseMenuView>();
                view.PauseCamera = Placeholders.Child(go.transform, "PauseCamera").AddComponent<Camera>();
                view.CanvasGameObject = Placeholders.Child(go.transform, "Canvas");
                Placeholders.Set(view, "_gifTestDisplay", Placeholders.Child(view.CanvasGameObject.transform, "GifTestDisplay").AddComponent<MeshRenderer>());
                Placeholders.Set(view, "_buttonResume", Ui<Button>(view.CanvasGameObject.transform, "Resume"));
                Placeholders.Set(view, "_buttonRestart", Ui<Button>(view.CanvasGameObject.transform, "Restart"));
                Placeholders.Set(view, "_buttonMap", Ui<Button>(view.CanvasGameObject.transform, "Map"));
            }).GetComponent<PauseMenuView>();
        }

        /// <summary>
        /// The dev console: its camera and canvas (shown and hidden together), the settings and
        /// terminal bindings (the settings hold a button for each command of the model: Save, Load,
        /// ResetLevel, and LoadLevel + each level's name), the log lines' and type toggles' containers
        /// and the device panels'.
        /// </summary>
        static GameObject DevConsole()
        {
            return Engine.Prefab("DevConsoleDevMenuCameraPrefab", go =>
            {
                var view = go.AddComponent<DevConsoleViewRefMB>();
                var camera = Placeholders.Child(go.transform, "DevMenuCamera");
                camera.AddComponent<Camera>();
                var canvas = Placeholders.Child(go.transform, "Canvas");
                var settings = Placeholders.Child(canvas.transform, "Settings");
                Placeholders.Set(view, "_settingsBinding", settings.AddComponent<BindingContext>());
                foreach (var command in new[] { "Save", "Load", "ResetLevel" })
                {
                    Command(settings.transform, command, command);
                }
                foreach (SwordyLevels level in Enum.GetValues(typeof(SwordyLevels)))
                {
                    if (level != SwordyLevels.None)
                    {
                        Command(settings.transform, "LoadLevel" + level, "LoadLevel", level);
                    }
                }
                var terminal = Placeholders.Child(canvas.transform, "Terminal");
                Placeholders.Set(view, "_terminalBinding", terminal.AddComponent<BindingContext>());
                Placeholders.Set(view, "_debugTextContainer", Placeholders.Child(terminal.transform, "Lines").transform);
                Placeholders.Set(view, "_typeContainer", Placeholders.Child(terminal.transform, "Types").transform);
                Placeholders.Set(view, "_panelContainer", Placeholders.Child(canvas.transform, "Players").transform);
                Placeholders.Set(view, "_visibilityObjects", new[] { camera, canvas });
            });
        }

        /// <summary>
        /// A dev console button bound to a command of the settings model: it calls the method on
        /// the model the console's settings binding holds.
        /// </summary>
        static void Command(Transform settings, string name, string method, params object[] args)
        {
            Ui<Button>(settings, name).onClick.AddListener(() =>
            {
                var model = Object.FindObjectOfType<DevConsoleViewRefMB>().SettingsBinding.DataInstance;
                model.GetType().GetMethod(method).Invoke(model, args);
            });
        }

        /// <summary>
        /// A mouse click on the active control of that name: a button is pressed, a toggle
        /// flipped, a slider dragged to the value.
        /// </summary>
        public static void Click(string name, float value)
        {
            var go = GameObject.Find(name);
            if (go == null)
            {
                Console.WriteLine("host: nothing named " + name + " to click");
                return;
            }
            var slider = go.GetComponent<Slider>();
            var toggle = go.GetComponent<Toggle>();
            if (slider != null)
            {
                slider.value = value;
            }
            else if (toggle != null)
            {
                toggle.isOn = !toggle.isOn;
            }
            else
            {
                go.GetComponent<Button>().OnSubmit(null);
            }
        }

        /// <summary>
        /// Sets a setting as the dev console's bound control does: on the model its settings
        /// binding holds, by property name.
        /// </summary>
        public static void Setting(string name, string value)
        {
            var view = Object.FindObjectOfType<DevConsoleViewRefMB>();
            if (view == null)
            {
                Console.WriteLine("host: no dev console for setting " + name);
                return;
            }
            var model = view.SettingsBinding.DataInstance;
            var property = model.GetType().GetProperty(name);
            if (property == null)
            {
                Console.WriteLine("host: no setting " + name);
                return;
            }
            property.SetValue(model, Convert.ChangeType(value, property.PropertyType, System.Globalization.CultureInfo.InvariantCulture));
        }

        static string _shown;

        /// <summary>
        /// Prints what the menus show whenever it changes: the open menu and its tab, the
        /// end-of-match menu, the dev console, and whether time runs.
        /// </summary>
        public static void Watch()
        {
            var canvas = SwordyCanvas.Instance;
            var state = Locator.GameState;
            if (canvas == null || state == null)
            {
                return;
            }
            var shown = "time " + (Time.timeScale == 0f ? "frozen" : Time.timeScale == 1f ? "running" : "x" + Time.timeScale);
            if (state.MenuOpenPause)
            {
                shown += ", pause menu";
            }
            if (canvas.SystemMenuView.gameObject.activeInHierarchy)
            {
                shown += ", system menu (screen " + Screen.width + "x" + Screen.height + ")";
                foreach (Transform panel in canvas.SystemMenuView.transform)
                {
                    if (panel.gameObject.activeSelf && (panel.GetComponent<GS_Panel>() != null || panel.GetComponent<PanelKeepSettings>() != null) && panel.name != "_panelMain")
                    {
                        shown += " " + panel.name.TrimStart('_');
                    }
                }
            }
            if (canvas.EndOfMatchMenuView.gameObject.activeInHierarchy)
            {
                shown += ", end-of-match menu";
            }
            var console = Object.FindObjectOfType<DevConsoleViewRefMB>();
            if (console != null && console.VisibilityObjects.Length > 0 && console.VisibilityObjects[0].activeSelf)
            {
                shown += ", dev console";
            }
            if (shown != _shown)
            {
                _shown = shown;
                Console.WriteLine("host: " + shown);
            }
        }

        static MatchResultsCharacterPlacementMB[] Podium(Transform parent, string name, float z)
        {
            var sets = new MatchResultsCharacterPlacementMB[PodiumSizes];
            for (int size = 0; size < PodiumSizes; size++)
            {
                sets[size] = Placeholders.Child(parent, name + size).AddComponent<MatchResultsCharacterPlacementMB>();
                sets[size].Placement = new Transform[size];
                for (int i = 0; i < size; i++)
                {
                    sets[size].Placement[i] = Placeholders.Child(sets[size].transform, "Spot" + i).transform;
                    sets[size].Placement[i].localPosition = new Vector3((i - (size - 1) / 2f) * 1.5f, 0f, z);
                }
            }
            return sets;
        }

        public static void Slider(Transform panel, string name, Action<float> handler)
        {
            var slider = Ui<Slider>(panel, name);
            slider.value = 1f;
            slider.onValueChanged.AddListener(x => handler(x));
            slider.gameObject.AddComponent<GS_Selectable>();
        }

        public static void Button(Transform panel, string name, Action handler)
        {
            var button = Ui<Button>(panel, name);
            button.onClick.AddListener(() => handler());
            button.gameObject.AddComponent<GS_Selectable>();
        }

        /// <summary>
        /// Moves a view's button into its panel and makes it reachable by pad submit.
        /// </summary>
        static void Pad(Button button, Transform panel)
        {
            button.transform.SetParent(panel, false);
            button.gameObject.AddComponent<GS_Selectable>();
        }

        static T Selectable<T>(GameObject go) where T : Component
        {
            var control = go.AddComponent<T>();
            go.AddComponent<GS_Selectable>();
            return control;
        }

        static T Ui<T>(Transform parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }
    }
}
