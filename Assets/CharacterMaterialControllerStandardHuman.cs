/*
 * Puts the skin and clothes textures for a visual option onto two child renderers.
 */
using UnityEngine;

public class CharacterMaterialControllerStandardHuman : AbstractCharacterMaterialControllerMB
{
	public GameObject VisualCharacter;
	public GameObject VisualClothes;
	private Renderer _characterRenderer;
	private Renderer _clothesRenderer;

	public override void SetVisualOption(CharacterVisualOptions optionType)
	{
        Texture skinTexture = ResourceDumpMB.Instance.HumanTextures.GetSkinTexture(optionType);
        Texture clothesTexture = ResourceDumpMB.Instance.HumanTextures.GetClothesTexture(optionType);

        // The renderers are fetched on every call, so both objects must be assigned and carry a
        // Renderer.
        _characterRenderer = VisualCharacter.GetComponent<Renderer>();
        _clothesRenderer = VisualClothes.GetComponent<Renderer>();

        // Reading Renderer.material gives this renderer its own material instance, so other
        // characters sharing the material are unaffected.
        _characterRenderer.material.mainTexture = skinTexture;
		// The same texture is also set as the emission map, on both skin and clothes.
		_characterRenderer.material.SetTexture("_EmissionMap", skinTexture);

		_clothesRenderer.material.mainTexture = clothesTexture;
		_clothesRenderer.material.SetTexture("_EmissionMap", clothesTexture);
	}
}
