/// <summary>
/// Declares one call that applies a visual option, chosen by a CharacterVisualOptions value.
/// </summary>
public interface ICharacterMaterialController {
	void SetVisualOption (CharacterVisualOptions optionType);
}
