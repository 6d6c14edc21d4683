/*
 * Tribe mask that exposes its equipment and takes a color option.
 */
using UnityEngine;

public interface ITribeMaskController {
    IEquipmentController Equipment { get; }


    void SetColorOption(CharacterVisualOptions value);
}
