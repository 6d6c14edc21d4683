/*
 * Maps a character visual option to a skin texture and a clothes texture held on this component.
 * Each lookup starts from its Null texture and replaces it only when the option has a matching
 * case, so an option with no case falls back to that Null texture.
 */
using UnityEngine;

public class HumanTextures : MonoBehaviour, IHumanTextures
{
	/// <summary>
	/// Unity serializes these public fields, so each texture is assigned in the Inspector. SkinNull
	/// is the result for any option without a skin case.
	/// </summary>
	[Header("Skin")]
	public Texture SkinMagenta;
	public Texture SkinPurple;
	public Texture SkinIndigo;
	public Texture SkinBlue;
	public Texture SkinBlue2;
	public Texture SkinCyan;
	public Texture SkinGreen;
	public Texture SkinLime;
	public Texture SkinYellow;
	public Texture SkinOrange;
	public Texture SkinRed;
	public Texture SkinWhite;
	public Texture SkinBlack;
	public Texture SkinNull;
	
	/// <summary>
	/// The clothes set adds numbered purple and green shades. ClothesNull is the result for any
	/// option without a clothes case.
	/// </summary>
	[Header("Clothes")]
	public Texture ClothesMagenta;
	public Texture ClothesPurple;
	public Texture ClothesPurple1;
	public Texture ClothesPurple2;
	public Texture ClothesPurple3;
	public Texture ClothesPurple4;
	public Texture ClothesIndigo;
	public Texture ClothesBlue;
	public Texture ClothesBlue2;
	public Texture ClothesCyan;
	public Texture ClothesGreen;
	public Texture ClothesGreen1;
	public Texture ClothesGreen2;
	public Texture ClothesGreen3;
	public Texture ClothesGreen4;
	public Texture ClothesLime;
	public Texture ClothesYellow;
	public Texture ClothesOrange;
	public Texture ClothesRed;
	public Texture ClothesWhite;
	public Texture ClothesBlack;
	public Texture ClothesNull;

	/// <summary>
	/// Purple1 to Purple4 and Green1 to Green4 have no case here, so those options get SkinNull
	/// while still getting their own clothes from GetClothesTexture.
	/// </summary>
	public Texture GetSkinTexture(CharacterVisualOptions type)
	{
		Texture tex = SkinNull;
	
		switch (type)
		{
			case CharacterVisualOptions.Magenta: tex = SkinMagenta; break;
			case CharacterVisualOptions.Purple: tex = SkinPurple; break;
			case CharacterVisualOptions.Indigo: tex = SkinIndigo; break;
			case CharacterVisualOptions.Blue: tex = SkinBlue; break;
			case CharacterVisualOptions.Blue2: tex = SkinBlue2; break;
			case CharacterVisualOptions.Cyan: tex = SkinCyan; break;
			case CharacterVisualOptions.Green: tex = SkinGreen; break;
			case CharacterVisualOptions.Lime: tex = SkinLime; break;
			case CharacterVisualOptions.Yellow: tex = SkinYellow; break;
			case CharacterVisualOptions.Orange: tex = SkinOrange; break;
			case CharacterVisualOptions.Red: tex = SkinRed; break;
			case CharacterVisualOptions.White: tex = SkinWhite; break;
		}
		
		return tex;
	}
	
	/// <summary>
	/// Covers the base colors plus the four numbered purple and four numbered green shades.
	/// </summary>
	public Texture GetClothesTexture(CharacterVisualOptions type)
	{
		Texture tex = ClothesNull;
	
		switch (type)
		{
			case CharacterVisualOptions.Magenta: tex = ClothesMagenta; break;
			case CharacterVisualOptions.Purple: tex = ClothesPurple; break;
			case CharacterVisualOptions.Purple1: tex = ClothesPurple1; break;
			case CharacterVisualOptions.Purple2: tex = ClothesPurple2; break;
			case CharacterVisualOptions.Purple3: tex = ClothesPurple3; break;
			case CharacterVisualOptions.Purple4: tex = ClothesPurple4; break;
			case CharacterVisualOptions.Indigo: tex = ClothesIndigo; break;
			case CharacterVisualOptions.Blue: tex = ClothesBlue; break;
			case CharacterVisualOptions.Blue2: tex = ClothesBlue2; break;
			case CharacterVisualOptions.Cyan: tex = ClothesCyan; break;
			case CharacterVisualOptions.Green: tex = ClothesGreen; break;
			case CharacterVisualOptions.Green1: tex = ClothesGreen1; break;
			case CharacterVisualOptions.Green2: tex = ClothesGreen2; break;
			case CharacterVisualOptions.Green3: tex = ClothesGreen3; break;
			case CharacterVisualOptions.Green4: tex = ClothesGreen4; break;
			case CharacterVisualOptions.Lime: tex = ClothesLime; break;
			case CharacterVisualOptions.Yellow: tex = ClothesYellow; break;
			case CharacterVisualOptions.Orange: tex = ClothesOrange; break;
			case CharacterVisualOptions.Red: tex = ClothesRed; break;
			case CharacterVisualOptions.White: tex = ClothesWhite; break;
		}
		
		return tex;
	}
}
