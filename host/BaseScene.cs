using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
    /// <summary>
    /// The "Base" scene as blank placeholders: the GameManager object (kept across loads) holding the
    /// game's services, its resource registry with the prefabs the game instantiates, the main
    /// camera and the canvas.
    /// </summary>
    public static class BaseScene
    {
        public static void Build()
        {
            var root = new GameObject("GameManager");

            // The registry's Awake runs before GameManager's, which reads it.
            var dump = Placeholders.Child(root.transform, "ResourceDump").AddComponent<ResourceDumpMB>();
            dump.MainCamera = MainCamera(root.transform);
            Placeholders.Child(dump.transform, "HumanTextures", typeof(HumanTextures));
            Prefabs.Fill(dump);
            Placeholders.Fill(dump);

            var canvas = Placeholders.Child(root.transform, "SwordyCanvas", typeof(SwordyCanvas));
            MenuScene.Build(canvas.GetComponent<SwordyCanvas>(), dump);

            var loading = Placeholders.Child(root.transform, "LoadingVisual");
            loading.SetActive(false);

            Placeholders.Add<UnityEvents>(root);
            Placeholders.Add<GlobalGameSettingsMB>(root);
            Placeholders.Add<CurrentGameStateMB>(root);
            Placeholders.Add<EventSystem>(root);
            Placeholders.Add<HordeManager>(root);
            Placeholders.Add<SteamIntegration>(root);
            var gameManager = Placeholders.Add<GameManager>(root);
            Placeholders.Set(gameManager, "_loadingVisual", loading);

            SetWorkingValues(root, dump);
            PresentationScene.Base(root, dump);
        }

        /// <summary>
        /// The serialized values the code reads, where a blank zero would not work.
        /// </summary>
        static void SetWorkingValues(GameObject root, ResourceDumpMB dump)
        {
            foreach (var lightning in dump.Weather.GetComponentsInChildren<LightningController>(true))
            {
                Placeholders.Set(lightning, "_maxCharge", 1f);
                Placeholders.Set(lightning, "_randStartCharge", 0.5f);
                Placeholders.Set(lightning, "_chargeRate", 1f);
                Placeholders.Set(lightning, "_fadeSpeed", 0.05f);
                Placeholders.Set(lightning, "_areaHalfLength", 20f);
            }

            // The menus' selectables submit through the Button beside them.
            foreach (var selectable in root.GetComponentsInChildren<GS_Selectable>(true))
            {
                if (selectable.GetComponent<UnityEngine.UI.Button>() == null)
                {
                    selectable.gameObject.AddComponent<UnityEngine.UI.Button>();
                }
            }
        }

        static Camera MainCamera(Transform parent)
        {
            var go = Placeholders.Child(parent, "MainCamera", typeof(Camera), typeof(UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration), typeof(CameraView));
            go.tag = "MainCamera";
            return go.GetComponent<Camera>();
        }
    }
}
