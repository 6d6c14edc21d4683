/*
 * Returns the skin texture and the clothes texture for a CharacterVisualOptions value.
 */
using UnityEngine;

public interface IHumanTextures
{
    Texture GetSkinTexture(CharacterVisualOptions type);

    Texture GetClothesTexture(CharacterVisualOptions type);
}
