/*
 * Supplies the weapon factory with one prefab per ItemType from fields assigned on a scene
 * component, so CreateWeapon can instantiate the object for each requested kind.
 */
using UnityEngine;

/// <summary>
/// Scene component holding one prefab per weapon kind for the factory.
/// </summary>
public class WeaponResourcesMB : MonoBehaviour, IWeaponResourceRef
{
	/// <summary>
	/// Each field is assigned in the Inspector; an unassigned one makes GetWeaponPrefab return null
	/// for its kind.
	/// </summary>
	public GameObject KnifePrefab;
	public GameObject SwordPrefab;
	public GameObject LongSwordPrefab;
	public GameObject HammerPrefab;
	public GameObject ShieldPrefab;
	public GameObject StaffPrefab;
	public GameObject ChainBallPrefab;
	public GameObject GreatHammerPrefab;
	public GameObject TowerShieldPrefab;
	public GameObject StickPrefab;
	public GameObject GreatSwordPrefab;
	public GameObject TwoHandedSwordPrefab;
	public GameObject DaggerPrefab;
	public GameObject ShortSwordPrefab;
	public GameObject AxePrefab;
	public GameObject FistPrefab;
	public GameObject LightSaberPrefab;

	/// <summary>
	/// Each kind maps to its own field, so GreatSword and TwoHandedSword get separate prefabs even
	/// though the factory gives both of them LongSwordModel.
	/// </summary>
	public GameObject GetWeaponPrefab(ItemType type)
	{
		// Kinds with no case here, such as Spear, Cleaver and Plank, reach the default branch.
		switch (type)
		{
			case ItemType.Knife:
				return KnifePrefab;
			case ItemType.Sword:
				return SwordPrefab;
			case ItemType.LongSword:
				return LongSwordPrefab;
			case ItemType.Hammer:
				return HammerPrefab;
			case ItemType.Shield:
				return ShieldPrefab;
			case ItemType.Staff:
				return StaffPrefab;
			case ItemType.ChainBall:
				return ChainBallPrefab;
			case ItemType.GreatHammer:
				return GreatHammerPrefab;
			case ItemType.TowerShield:
				return TowerShieldPrefab;
			case ItemType.Stick:
				return StickPrefab;
			case ItemType.GreatSword:
				return GreatSwordPrefab;
			case ItemType.TwoHandedSword:
				return TwoHandedSwordPrefab;
			case ItemType.Dagger:
				return DaggerPrefab;
			case ItemType.ShortSword:
				return ShortSwordPrefab;
			case ItemType.Axe:
				return AxePrefab;
			case ItemType.Fist:
				return FistPrefab;
			case ItemType.LightSaber:
				return LightSaberPrefab;
			// Unknown kinds log an error and fall back to the sword prefab so spawning still gets
			// an object.
			default:
				Debug.LogError("WeaponResources: Weapon prefab not setup (" + type + ")");
				return SwordPrefab;
		}
	}
}
