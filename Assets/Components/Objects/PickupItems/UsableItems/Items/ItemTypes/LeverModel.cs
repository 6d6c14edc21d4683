/*
 * Sets the lever's fixed item data: a held metal item with a spring of strength 1000, a 0.3 break
 * force and zero min and max distance, sword and metal sound names, and the same effect cube
 * settings as the drum.
 */
using UnityEngine;
namespace Assets.Components.Objects.PickupItems.UsableItems.Items.ItemTypes {
    internal class LeverModel : UsableItemModel {
        public LeverModel( ) {
            MyItemType                  = ItemType.Lever;
            MaterialType                = MaterialType.Metal;
            HeldType                    = global::HeldType.Held;

            // Apart from the item type and the sound names, this strength is the only value that
            // differs from the drum model.
            HeldSpringStrength          = 1000f;
            HeldSpringDamper            = 1.0f;
            SlideParticleMultiplier     = 1.0f;
            HeldSpringMinDistance       = 0.0f;
            HeldSpringMaxDistance       = 0.0f;
            HeldSpringBreakForce        = 0.3f;
            ObjectSound                 = "Sword";
            SoundMaterial               = "Metal";
            MaterialType                = MaterialType.Metal;
            EffectCubePosition          = Vector3.zero;
            EffectCubeScale             = new Vector3( 0.25f, 0.25f, 0.25f );
            EffectCubeRotation          = Vector3.zero;
            EffectMultiplier            = .5f;
        }
    }
}
