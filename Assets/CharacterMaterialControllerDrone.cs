/*
 * Material controller variant that ignores any visual option given.
 */
using UnityEngine;

public class CharacterMaterialControllerDrone : AbstractCharacterMaterialControllerMB
{
    public override void SetVisualOption(CharacterVisualOptions optionType)
    {
    }
}
