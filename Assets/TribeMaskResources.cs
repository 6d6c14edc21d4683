/*
 * Holds per-colour textures set in the Inspector and maps a character colour option to one of them
 * with a switch. Several options collapse onto one texture, and any option without its own case
 * falls back to TextureNull.
 */
using UnityEngine;

/// <summary>
/// One tribe's mask prefab and its texture for each character colour.
/// </summary>
public class TribeMaskResources : MonoBehaviour {
    /// <summary>
    /// The factory instantiates this prefab and hands this same component to the new mask, which
    /// calls GetTexture each time its SetColorOption runs.
    /// </summary>
    public TribeMaskControllerMB MaskPrefab;

    [Header("Textures")]
    public Texture TextureNull;
    public Texture TextureMagenta;
    public Texture TexturePurple;
    public Texture TextureIndigo;
    public Texture TextureBlue;
    public Texture TextureBlue2;
    public Texture TextureCyan;
    public Texture TextureGreen;
    public Texture TextureLime;
    public Texture TextureYellow;
    public Texture TextureOrange;
    public Texture TextureRed;
    public Texture TextureWhite;
    public Texture TextureBlack;

    /// <summary>
    /// The numbered Purple and Green shades share their base texture; Null has its own.
    /// </summary>
    public Texture GetTexture(CharacterVisualOptions type) {
        // For example, Purple3 falls through to the Purple4 case and returns TexturePurple, while
        // Blue2 has its own texture instead of sharing Blue's.
        switch (type) {
            case CharacterVisualOptions.Magenta: return TextureMagenta;
            case CharacterVisualOptions.Purple:
            case CharacterVisualOptions.Purple1:
            case CharacterVisualOptions.Purple2:
            case CharacterVisualOptions.Purple3:
            case CharacterVisualOptions.Purple4: return TexturePurple;
            case CharacterVisualOptions.Indigo: return TextureIndigo;
            case CharacterVisualOptions.Blue: return TextureBlue;
            case CharacterVisualOptions.Blue2: return TextureBlue2;
            case CharacterVisualOptions.Cyan: return TextureCyan;
            case CharacterVisualOptions.Green:
            case CharacterVisualOptions.Green1:
            case CharacterVisualOptions.Green2:
            case CharacterVisualOptions.Green3:
            case CharacterVisualOptions.Green4: return TextureGreen;
            case CharacterVisualOptions.Lime: return TextureLime;
            case CharacterVisualOptions.Yellow: return TextureYellow;
            case CharacterVisualOptions.Orange: return TextureOrange;
            case CharacterVisualOptions.Red: return TextureRed;
            case CharacterVisualOptions.White: return TextureWhite;
            case CharacterVisualOptions.Black: return TextureBlack;
            default: return TextureNull;
        }
    }
}
