using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The prefabs the game instantiates, as blank placeholders with the parts the code gets from them.
    /// </summary>
    public static class Prefabs
    {
        public static void Fill(ResourceDumpMB dump)
        {
            dump.WeaponResources = Placeholders.Child(dump.transform, "WeaponResources").AddComponent<WeaponResourcesMB>();
            foreach (var field in typeof(WeaponResourcesMB).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var type = (ItemType)Enum.Parse(typeof(ItemType), field.Name.Replace("Prefab", ""));
                field.SetValue(dump.WeaponResources, Item(field.Name, type, type == ItemType.LightSaber ? typeof(LightSaberWeaponViewRefMB) : typeof(WeaponViewRefMB)));
            }
            dump.DrumPrefab = Item("DrumPrefab", ItemType.Drum, typeof(DrumViewRefMB));
            dump.LeverPrefab = Item("LeverPrefab", ItemType.Lever, typeof(InputProducerViewRefMB));
        }

        /// <summary>
        /// A usable item: its view with the rigidbody, colliders and connection points it reads.
        /// </summary>
        static GameObject Item(string name, ItemType type, Type viewType)
        {
            return Engine.Prefab(name, go =>
            {
                go.AddComponent<Rigidbody>();
                var view = (UsableItemViewRefMB)Placeholders.Add(go, viewType);
                Placeholders.Set(view, "_itemType", type);
            });
        }
    }
}
