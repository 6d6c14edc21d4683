using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// A character prefab as blank placeholders, with the parts the character code reads wired as the
    /// editor's prefab wires them: the body on the Character layer with its rigidbody, damage and
    /// cleave receivers, collider manager and movement view; the ground trigger pointing back at the view; the
    /// interaction volume (CharacterIO) on the CharacterInteraction layer, which coins, items and
    /// hazards touch; the ten body-part bones; the hand targets.
    /// </summary>
    public static class CharacterPrefab
    {
        public static GameObject Build(string name, Type corpse, Type material)
        {
            return Engine.Prefab(name, go =>
            {
                go.layer = GameConfig.CharacterLayer;
                go.AddComponent<Rigidbody>().mass = 10f;
                var cleave = go.AddComponent<CleaveReceiver>();
                cleave.Object = go.GetComponent<Rigidbody>();
                Placeholders.Add(go, corpse);
                Placeholders.Add(go, material);
                Placeholders.Add<CharacterRotate>(go);
                Placeholders.Add<CharacterLean>(go);
                Placeholders.Add<AbstractCharacterAnimatorMB>(go);
                Placeholders.Add<CharacterMovementView>(go);
                Placeholders.Add<DamageReceiver>(go);
                Placeholders.Add<CharacterDamageVisual>(go);
                Placeholders.Add<EquipmentConnectionRef>(go);

                var view = go.AddComponent<CharacterViewRef>();
                // The body's collisions (the floor's, PhysicsScene.Land) reach its collider manager.
                Placeholders.Set(view, "_colliderManager", Placeholders.Add<ColliderManager>(go));
                // The body's capsule sits on the root, where the triggers find the character by it.
                Placeholders.Set(view, "_capsuleCollider", go.AddComponent<CapsuleCollider>());
                view.GroundTriggerRef = Placeholders.Child(go.transform, "GroundTrigger").AddComponent<CharacterGroundTrigger>();
                view.GroundTriggerRef.Ref = view;
                view.HandTargetLeftRef = Placeholders.Child(go.transform, "HandTargetLeft").transform;
                view.HandTargetRightRef = Placeholders.Child(go.transform, "HandTargetRight").transform;

                var io = Placeholders.Child(go.transform, "Interaction");
                io.layer = GameConfig.CharacterInteractionLayer;
                io.AddComponent<BoxCollider>().isTrigger = true;
                Placeholders.Set(view, "_io", io.AddComponent<CharacterIO>());

                var locations = Placeholders.Child(go.transform, "Locations").AddComponent<CharacterBodyLocationViewRefMB>();
                locations.CleaveReceiver = cleave;
                locations.HeadSize = locations.TorsoSize = locations.UpperArmSize = locations.LowerArmSize = locations.UpperLegSize = locations.LowerLegSize = new Vector3(0.2f, 0.3f, 0.2f);
                Placeholders.Set(view, "_characterLocationViewRef", locations);
                Placeholders.Fill(locations);
                Placeholders.Fill(view);
            });
        }
    }
}
