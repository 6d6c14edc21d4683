using UnityEngine;

namespace Host
{
    /// <summary>
    /// The combat effects' prefabs as blank placeholders with the parts their code reads: the blood
    /// splatter and puddle projectors (a projector with its material, one blank splat texture); the
    /// kill feather with the renderer of its visual; the armour pieces, each with the equipment model of its kind and body location;
    /// the flesh material of the characters' body parts; the weapons' layer and tag, and the bladed weapons' cutting parts.
    /// </summary>
    public static class CombatPrefabs
    {
        static readonly ItemType[] Bladed =
        {
            ItemType.Axe, ItemType.Dagger, ItemType.GreatSword, ItemType.Knife, ItemType.LongSword, ItemType.ShortSword,
            ItemType.Sword, ItemType.TwoHandedSword, ItemType.LightSaber,
        };

        public static void Fill(ResourceDumpMB dump)
        {
            // The body parts' material, named as the material tools know flesh.
            dump.PhysicsMaterialMan = new PhysicMaterial { name = "Man" };
            dump.BloodSplatterPrefab = Projector("BloodSplatterPrefab");
            dump.BloodPuddlePrefab = Projector("BloodPuddlePrefab");
            dump.FeatherPrefab = Engine.Prefab("FeatherPrefab", go =>
            {
                var feather = Placeholders.Add<Assets.Components.Objects.Feather.FeatherViewRefMB>(go);
                feather.Visual.gameObject.AddComponent<MeshRenderer>();
            }).GetComponent<Assets.Components.Objects.Feather.FeatherViewRefMB>();
            dump.ArmourHead = Armour("ArmourHead", typeof(HelmetModel), CharacterBodyLocation.Head);
            dump.ArmourShoulderRight = Armour("ArmourShoulderRight", typeof(PauldronModel), CharacterBodyLocation.ShoulderRight);
            dump.ArmourShoulderLeft = Armour("ArmourShoulderLeft", typeof(PauldronModel), CharacterBodyLocation.ShoulderLeft);
            dump.ArmourArmRightUpper = Armour("ArmourArmRightUpper", typeof(VambraceModel), CharacterBodyLocation.ArmRightUpper);
            dump.ArmourArmRightLower = Armour("ArmourArmRightLower", typeof(VambraceModel), CharacterBodyLocation.ArmRightLower);
            dump.ArmourArmLeftUpper = Armour("ArmourArmLeftUpper", typeof(VambraceModel), CharacterBodyLocation.ArmLeftUpper);
            dump.ArmourArmLeftLower = Armour("ArmourArmLeftLower", typeof(VambraceModel), CharacterBodyLocation.ArmLeftLower);
            dump.ArmourTorso = Armour("ArmourTorso", typeof(CuirassModel), CharacterBodyLocation.Torso);
            dump.ArmourLegRightUpper = Armour("ArmourLegRightUpper", typeof(GreaveModel), CharacterBodyLocation.LegRightUpper);
            dump.ArmourLegRightLower = Armour("ArmourLegRightLower", typeof(GreaveModel), CharacterBodyLocation.LegRightLower);
            dump.ArmourLegLeftUpper = Armour("ArmourLegLeftUpper", typeof(GreaveModel), CharacterBodyLocation.LegLeftUpper);
            dump.ArmourLegLeftLower = Armour("ArmourLegLeftLower", typeof(GreaveModel), CharacterBodyLocation.LegLeftLower);
        }

        /// <summary>
        /// A weapon lies on the Weapon layer with the Weapon tag and has a body collider. A bladed one has an edge collider
        /// (z the edge normal) and a point collider, both blades, and a cleave controller with the
        /// point it cuts at and the blade's own trigger.
        /// </summary>
        public static void Weapon(GameObject go, ItemType type)
        {
            if (type == ItemType.Drum || type == ItemType.Lever)
            {
                return;
            }
            go.layer = GameConfig.WeaponLayer;
            go.tag = GameConfig.WeaponTag;
            if (go.GetComponent<Collider>() == null)
            {
                go.AddComponent<BoxCollider>();
            }
            if (System.Array.IndexOf(Bladed, type) < 0)
            {
                return;
            }
            var colliders = go.GetComponent<WeaponColliderManagerMB>();
            var edge = Placeholders.Child(go.transform, "Edge").AddComponent<BoxCollider>();
            var point = Placeholders.Child(go.transform, "Point").AddComponent<BoxCollider>();
            colliders.EdgeColliders = new Collider[] { edge };
            colliders.PointColliders = new Collider[] { point };
            colliders.BladeColliders = new Collider[] { edge, point };
            var cleave = go.AddComponent<CleaveController>();
            // The cut point's x lies along the blade's up, the joint axis, so that the blade turning about it
            // turns the cut point's y-z plane.
            cleave.CleaveObject = Placeholders.Child(go.transform, "CleaveObject").transform;
            cleave.CleaveObject.localRotation = Quaternion.Euler(0f, 0f, 90f);
            var trigger = Placeholders.Child(go.transform, "BladeTrigger");
            trigger.AddComponent<BoxCollider>().isTrigger = true;
            cleave.CleaveTrigger = trigger.AddComponent<TriggerController>();
        }

        static EquipmentController Armour(string name, System.Type model, CharacterBodyLocation location)
        {
            return Engine.Prefab(name, go =>
            {
                var component = Placeholders.Add(go, model);
                if (model.GetField("_location", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) != null)
                {
                    Placeholders.Set(component, "_location", location);
                }
                Placeholders.Add<EquipmentController>(go);
            }).GetComponent<EquipmentController>();
        }

        static ProjectorView Projector(string name)
        {
            return Engine.Prefab(name, go =>
            {
                go.AddComponent<Projector>().material = new Material((Shader)null);
                var view = go.AddComponent<ProjectorView>();
                Placeholders.Set(view, "_splatterTextures", new Texture[] { new Texture() });
            }).GetComponent<ProjectorView>();
        }
    }
}
