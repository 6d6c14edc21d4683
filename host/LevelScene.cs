using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// A level scene as blank placeholders: its level view with the zone, eight spawn platforms in a
    /// ring, the places the level reads, the floor and a death zone below it.
    /// </summary>
    public static class LevelScene
    {
        public const int SpawnPlatformCount = 8;

        /// <summary>The level's ground, which characters stand on (PhysicsScene.Land).</summary>
        public const string Floor = "Floor";

        public static void Build(string name, Type viewType, Type zoneType)
        {
            var root = new GameObject(name);
            var zone = (LevelZone)Placeholders.Add(Placeholders.Child(root.transform, "Zone"), zoneType);
            var standardZone = zone as StandardLevelZone;
            if (standardZone != null)
            {
                standardZone.SpawnPlatforms.SpawnPlatforms = new SpawnPlatformView[SpawnPlatformCount];
                for (int i = 0; i < SpawnPlatformCount; i++)
                {
                    var platform = Placeholders.Child(standardZone.SpawnPlatforms.transform, "SpawnPlatform" + i, typeof(SpawnPlatformView), typeof(SpawnPlatformAura));
                    platform.transform.position = Quaternion.Euler(0f, i * 360f / SpawnPlatformCount, 0f) * Vector3.forward * 10f;
                    standardZone.SpawnPlatforms.SpawnPlatforms[i] = platform.GetComponent<SpawnPlatformView>();
                }
            }

            Placeholders.Child(root.transform, Floor, typeof(BoxCollider));
            var deathZone = Placeholders.Child(root.transform, "DeathZone");
            deathZone.transform.position = Vector3.down * 20f;
            Placeholders.Child(deathZone.transform, "DeathTrigger", typeof(BoxCollider), typeof(TriggerController)).GetComponent<BoxCollider>().isTrigger = true;
            deathZone.AddComponent<DeathZoneController>();

            var view = (BaseLevelViewRefMB)root.AddComponent(viewType);
            view.StandardLevelZoneRef = zone;
            Placeholders.Add<BaseLevelMusicMB>(root);
            LevelParts.Build(root, view);
            PresentationScene.Level(name, root, view);
            // Grass, ocean, cloth, wind and sun are scenery a level may lack; the level checks them.
            Placeholders.Fill(view, 3, "GrassRef", "OceanRef", "ClothRef", "WindRef", "SunRef");
        }
    }
}
