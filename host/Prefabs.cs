/*
 * Fills the resource dump's prefab fields with blank placeholder prefabs: weapons, drum and lever
 * items, characters, effects, the crown and the tribe mask, then hands the dump to
 * CombatPrefabs.Fill. Prefab and Item both go through Engine.Prefab with a callback that builds
 * the prefab's contents. The callback adds components through Placeholders.Add, so each brings its
 * required components and gets its unset serialized fields filled.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The prefabs the game instantiates, as blank placeholders with the parts the code gets from them.
    /// </summary>
    public static class Prefabs
    {
        public static void Fill(ResourceDumpMB dump)
        {
            // AddComponent is called directly, so WeaponResourcesMB's fields are not filled with
            // blanks; the loop below sets each one instead.
            dump.WeaponResources = Placeholders.Child(dump.transform, "WeaponResources").AddComponent<WeaponResourcesMB>();
            foreach (var field in typeof(WeaponResourcesMB).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // Each public field's name without "Prefab" must name an ItemType member, so a
                // field XPrefab needs ItemType.X; otherwise Enum.Parse throws and Fill stops
                // partway.
                var type = (ItemType)Enum.Parse(typeof(ItemType), field.Name.Replace("Prefab", ""));
                // Only LightSaber gets LightSaberWeaponViewRefMB; every other weapon gets the
                // plain WeaponViewRefMB.
                field.SetValue(dump.WeaponResources, Item(field.Name, type, type == ItemType.LightSaber ? typeof(LightSaberWeaponViewRefMB) : typeof(WeaponViewRefMB)));
            }
            dump.DrumPrefab = Item("DrumPrefab", ItemType.Drum, typeof(DrumViewRefMB));
            dump.LeverPrefab = Item("LeverPrefab", ItemType.Lever, typeof(InputProducerViewRefMB));

            dump.CharacterPrefabStandardHuman = Character("CharacterPrefabStandardHuman", typeof(CharacterCorpseHuman), typeof(CharacterMaterialControllerStandardHuman));
            dump.CharacterPrefabDrone = Character("CharacterPrefabDrone", typeof(CharacterCorpseDrone), typeof(CharacterMaterialControllerDrone));
            dump.CharacterPrefabTf2Heavy = Character("CharacterPrefabTf2Heavy", typeof(CharacterCorpseHuman), typeof(CharacterMaterialControllerStandardHuman));

            dump.SoulPrefab = Prefab("SoulPrefab", typeof(SoulView));
            dump.MenuBubblePrefab = Prefab("MenuBubblePrefab", typeof(MenuBubbleVisual3DMB));
            dump.GoldCoinPrefab = Prefab("GoldCoinPrefab", typeof(Rigidbody), typeof(GoldCoinViewRef));
            dump.BloodSplashPrefab = Prefab("BloodSplashPrefab", typeof(ParticleSystem));
            dump.BloodDripsPrefab = Prefab("BloodDripsPrefab", typeof(ParticleSystem), typeof(Assets.Components.Effects.Blood.ParticleCollisionMB));
            dump.BloodDripPuddlePrefab = Prefab("BloodDripPuddlePrefab", typeof(MeshRenderer));
            dump.TerminalDebugTextPrefab = Prefab("TerminalDebugTextPrefab", typeof(Text));
            dump.DevConsoleDevMenuCameraPrefab = Prefab("DevConsoleDevMenuCameraPrefab", typeof(DevConsoleViewRefMB));
            dump.CrownEquipmentPrefab = Prefab("CrownEquipmentPrefab", typeof(Rigidbody), typeof(CrownModel), typeof(EquipmentController));
            // The sportsball team mask is worn on the head, as a helmet is.
            dump.TribeMaskChicken = Placeholders.Child(dump.transform, "TribeMaskChicken").AddComponent<TribeMaskResources>();
            // GetComponent returns the mask controller the Prefab callback added.
            dump.TribeMaskChicken.MaskPrefab = Prefab("TribeMaskPrefab", typeof(HelmetModel), typeof(TribeMaskControllerMB)).GetComponent<TribeMaskControllerMB>();
            // MaskPrefab is set first, so Fill skips it as non-null and only blanks the remaining
            // unset fields.
            Placeholders.Fill(dump.TribeMaskChicken);
            CombatPrefabs.Fill(dump);
        }

        public static GameObject Prefab(string name, params Type[] components)
        {
            // Components are added in the order given; Placeholders.Add returns one already
            // present (for example, added as a requirement) instead of adding it twice.
            return Engine.Prefab(name, go =>
            {
                foreach (var type in components)
                {
                    Placeholders.Add(go, type);
                }
            });
        }

        static GameObject Item(string name, ItemType type, Type viewType)
        {
            return Engine.Prefab(name, go => Item(go, type, viewType));
        }

        /// <summary>
        /// A usable item: its view with the rigidbody, colliders and connection points it reads.
        /// </summary>
        public static void Item(GameObject go, ItemType type, Type viewType)
        {
            go.AddComponent<Rigidbody>();
            var view = (UsableItemViewRefMB)Placeholders.Add(go, viewType);
            // Placeholders.Add leaves enum fields at their default, so the item type is set here
            // after the view is filled; Set throws ArgumentException if the view has no _itemType
            // field.
            Placeholders.Set(view, "_itemType", type);
            CombatPrefabs.Weapon(go, type);
        }

        /// <summary>
        /// A character: its view with the corpse and material controller of its kind, the parts the
        /// view reads, and a rigidbody.
        /// </summary>
        static GameObject Character(string name, Type corpse, Type material)
        {
            // The corpse and material types are passed through unchanged; the Tf2Heavy character
            // reuses the human ones.
            return CharacterPrefab.Build(name, corpse, material);
        }
    }
}
