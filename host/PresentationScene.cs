using UnityEngine;

namespace Host
{
    /// <summary>
    /// The presentation parts of the scenes as blank placeholders with working values: the shadow GIF
    /// recorder on the GameManager object, the weather's curves, the hint bubble's hidden button
    /// objects and growth curves, and a level's wind, grass, ocean, cloth and sun scenery.
    /// </summary>
    public static class PresentationScene
    {
        /// <summary>
        /// The level that has the scenery the weather drives; the other levels lack it.
        /// </summary>
        public const string SceneryLevel = "OctopusArena";

        public static void Base(GameObject root, ResourceDumpMB dump)
        {
            Placeholders.Add<GifRecordingManager>(root);

            // Each weather part follows the weather value one to one.
            foreach (var curve in new[] { "_windCurve", "_sunCurve", "_rainCurve", "_fogCurve", "_lightningCurve" })
            {
                Placeholders.Set(dump.Weather, curve, Rising());
            }
            var fog = dump.Weather.Fog;
            Placeholders.Set(fog, "_minFog", 0.01f);
            Placeholders.Set(fog, "_maxFog", 0.05f);
            var sun = dump.Weather.Sun;
            Placeholders.Set(sun, "_sunMin", 0.2f);
            Placeholders.Set(sun, "_sunMax", 1f);

            // The bubble's button objects start hidden; its parts grow with the show value.
            var bubble = dump.MenuBubblePrefab.GetComponent<MenuBubbleVisual3DMB>();
            foreach (var button in new[] { bubble.LeftTrigger, bubble.RightTrigger, bubble.LeftBumper, bubble.RightBumper, bubble.LeftStick, bubble.RightStick })
            {
                button.SetActive(false);
            }
            bubble.OuterIcosaAnim = Rising();
            bubble.InnerIcosaAnim = Rising();
            bubble.ControllerAnim = Rising();
        }

        /// <summary>
        /// Gives the scenery level its wind direction, grass, ocean, cloth and sun.
        /// </summary>
        public static void Level(string name, GameObject root, BaseLevelViewRefMB view)
        {
            if (name != SceneryLevel)
            {
                return;
            }
            var wind = Placeholders.Child(root.transform, "Wind").AddComponent<WindViewMB>();
            wind.DirectionRef = Placeholders.Child(wind.transform, "Direction").transform;
            wind.DirectionRef.rotation = Quaternion.Euler(0f, 90f, 0f);
            view.WindRef = wind;

            view.GrassRef = Placeholders.Child(root.transform, "Grass").AddComponent<GrassViewMB>();
            view.GrassRef.Renderers = new Renderer[] { Placeholders.Child(view.GrassRef.transform, "Blades", typeof(MeshRenderer)).GetComponent<Renderer>() };
            view.OceanRef = Placeholders.Child(root.transform, "Ocean").AddComponent<OceanViewMB>();
            view.OceanRef.Renderers = new Renderer[] { Placeholders.Child(view.OceanRef.transform, "Water", typeof(MeshRenderer)).GetComponent<Renderer>() };
            view.ClothRef = Placeholders.Child(root.transform, "Banners").AddComponent<EnvironmentClothViewMB>();
            view.ClothRef.Cloth = new[] { Placeholders.Child(view.ClothRef.transform, "Banner", typeof(Cloth)).GetComponent<Cloth>() };

            view.SunRef = Placeholders.Child(root.transform, "Sun").AddComponent<SunViewMB>();
            view.SunRef.Direction = Quaternion.Euler(50f, 30f, 0f);
            view.SunRef.Color = new Color(1f, 0.9f, 0.7f);
        }

        static AnimationCurve Rising()
        {
            return new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
        }
    }
}
