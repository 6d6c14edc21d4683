/*
 * Sets the drum's fixed item data: held type, a spring of strength 75 with a 0.3 break force and
 * zero min and max distance, its sound names, and a quarter-size effect cube at the origin with
 * half effect strength.
 */
using UnityEngine;
namespace Assets.Components.Objects.PickupItems.UsableItems.Items.ItemTypes {
    internal class DrumModel : UsableItemModel {
        public DrumModel( ) {
            MyItemType                  = ItemType.Drum;
            MaterialType                = MaterialType.Wood;
            HeldType                    = global::HeldType.Held;

            // The drum's spring strength is far below the lever's 1000.
            HeldSpringStrength          = 75f;
            HeldSpringDamper            = 1.0f;
            SlideParticleMultiplier     = 1.0f;
            HeldSpringMinDistance       = 0.0f;
            HeldSpringMaxDistance       = 0.0f;
            HeldSpringBreakForce        = 0.3f;
            ObjectSound                 = "Hammer";
            SoundMaterial               = "Wood";
            MaterialType                = MaterialType.Metal;
            EffectCubePosition          = Vector3.zero;
            EffectCubeScale             = new Vector3( 0.25f, 0.25f, 0.25f );
            EffectCubeRotation          = Vector3.zero;
            EffectMultiplier            = .5f;
        }
    }
}
