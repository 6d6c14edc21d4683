/*
 * Base material controller component whose visual option setter does nothing unless overridden.
 */
using UnityEngine;

public class AbstractCharacterMaterialControllerMB : MonoBehaviour, ICharacterMaterialController
{
	public virtual void SetVisualOption(CharacterVisualOptions optionType)
	{
	}
}
