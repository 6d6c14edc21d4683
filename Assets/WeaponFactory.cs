/*
 * Builds weapons and keeps track of them. ItemTypeExtension ORs ItemType values into masks and
 * lists the enum values that fall in the weapon mask. WeaponFactory picks a model for a type,
 * instantiates the prefab or reuses a given GameObject, and picks a controller by the model's item
 * type. It then applies the cached debug and elemental settings. Each weapon goes into this
 * instance's list, used by Reset and the debug setters, and into a static list shared across
 * instances, used by the elemental setter and CopyWeaponListReference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ItemTypeExtension
{
	/// <summary>
	/// Membership in these OR-built masks is tested with a bitwise AND, as GetWeaponTypeArray does.
	/// LongSword and TwoHandedSword appear in both the swinging and the stabbing masks.
	/// </summary>
	public static ItemType weaponTypes = ItemType.Axe |
	                                     ItemType.ChainBall |
	                                     ItemType.Dagger |
	                                     ItemType.GreatHammer |
	                                     ItemType.GreatSword |
	                                     ItemType.Hammer |
	                                     ItemType.Knife |
	                                     ItemType.LongSword |
	                                     ItemType.Plank |
	                                     ItemType.Shield |
	                                     ItemType.ShortSword |
	                                     ItemType.Spear |
	                                     ItemType.Staff |
	                                     ItemType.Stick |
	                                     ItemType.Sword |
	                                     ItemType.TowerShield |
	                                     ItemType.TwoHandedSword |
	                                     ItemType.LightSaber;

	public static ItemType swingingWeaponTypes =
        ItemType.Axe |
        ItemType.ChainBall |
        ItemType.GreatHammer |
        ItemType.GreatSword |
        ItemType.Hammer |
        ItemType.LongSword |
        ItemType.Plank |
        ItemType.Staff |
        ItemType.Stick |
        ItemType.TwoHandedSword |
        ItemType.LightSaber;

	public static ItemType stabbingWeaponTypes = 
		ItemType.Dagger |
		ItemType.Knife |
		ItemType.LongSword |
		ItemType.Shield |
		ItemType.ShortSword |
		ItemType.Spear |
		ItemType.Sword |
		ItemType.TowerShield |
		ItemType.TwoHandedSword;

	public static ItemType[] GetWeaponTypeArray()
	{
		// Keeps each enum value that shares at least one bit with weaponTypes, so a zero value is
		// dropped. The loop runs backwards so that RemoveAt never shifts entries that are still to
		// be visited.
		List<ItemType> list = new List<ItemType>((ItemType[])Enum.GetValues(typeof(ItemType)));

		for (int i = list.Count - 1; i >= 0; i--)
		{
			if ((list[i] & weaponTypes) == 0)
			{
				list.RemoveAt(i);
			}
		}

		return list.ToArray();
	}
}

public class WeaponFactory : IWeaponFactory
{
	/// <summary>
	/// Static and shared by every factory instance; Reset removes only the weapons made by that
	/// instance.
	/// </summary>
	private readonly static List<WeaponController> ExistingWeapons = new List<WeaponController>();
	/// <summary>
	/// Holds only the weapons made by this instance; Reset and the debug setters go through it.
	/// </summary>
	private readonly List<IWeaponController> _everyWeapon = new List<IWeaponController>();
	private readonly IMaterialVisualsManager _materialsRef;
	private readonly IWeaponAudio _audio;
	private readonly IWeaponResourceRef _weaponResourceRef;
	/// <summary>
	/// These cached settings are applied to each new weapon in CreateWeapon. The polling routine
	/// also compares the two debug flags against the global settings.
	/// </summary>
	private bool _curDebugEnabledDamage;
	private bool _curDebugEnabledSlide;
	private bool _curElementalWeaponsEnabled = true;
	private Task _editorCheckDebugSetTask;

	public WeaponFactory(IWeaponResourceRef weaponResourceRef, IMaterialVisualsManager materialsRef, IWeaponAudio audio)
	{
		_weaponResourceRef = weaponResourceRef;
		_materialsRef = materialsRef;
		_audio = audio;

		// The polling routine is held by the Task kept in this field.
		_editorCheckDebugSetTask = new Task(EditorCheckDebugSetRoutine(), true);
	}

	public void Reset()
	{
		for (int i = 0; i < _everyWeapon.Count; i++)
		{
			// Each weapon is destroyed and dropped from the shared list; the instance list is
			// cleared in one step after the loop.
			_everyWeapon[i].MyDestroy();
			ExistingWeapons.Remove(_everyWeapon[i] as WeaponController);
		}

		_everyWeapon.Clear();
	}

	public IWeaponController GetWeapon(ItemType type, Vector3 pos)
	{
		return CreateWeapon(type, pos);
	}

	public IWeaponController SetupExistingWeapon(IWeaponViewRef existingView)
	{
		// The position argument is used only when a prefab is instantiated, so an existing view
		// keeps its place.
		return CreateWeapon(existingView.ItemType, Vector3.zero, existingView.MyGameObject);
	}

	public static void CopyWeaponListReference(out List<WeaponController> weaponList)
	{
		// Hands out the live static list, not a copy. The caller sees later additions and
		// removals, and any change it makes affects the factory too.
		weaponList = ExistingWeapons;
	}

	public GameObject CreateWeaponPack(Transform parent, Vector3 pos, Quaternion rotation)
	{
		GameObject packParent = new GameObject("WeaponPack");
		List<IWeaponController> packList = new List<IWeaponController>();

		packList.Add(GetWeapon(ItemType.Dagger, Vector3.zero));
		packList.Add(GetWeapon(ItemType.ShortSword, Vector3.zero));
		packList.Add(GetWeapon(ItemType.Hammer, Vector3.zero));
		packList.Add(GetWeapon(ItemType.Axe, Vector3.zero));
		packList.Add(GetWeapon(ItemType.Shield, Vector3.zero));
		packList.Add(GetWeapon(ItemType.ChainBall, Vector3.zero));
		
		int count = packList.Count;
		// Integer division truncates toward zero: with 6 weapons, -5/2 is -2, so curPos starts at
		// -4. The weapons then sit at x = -4, -2, 0, 2, 4, 6, each 2 units up.
		int curPos = -(count - 1) / 2 * 2;

		for (int i = 0; i < packList.Count; i++, curPos += 2)
		{
			packList[i].MyTransform.parent = packParent.transform;
			packList[i].MyTransform.localPosition = new Vector3(curPos, 2, 0);
		}

		// Local positions are set first, so moving and rotating the parent afterward carries the
		// whole row to pos.
		packParent.transform.parent = Locator.WeaponContainer;
		packParent.transform.position = pos;
		packParent.transform.rotation = rotation;

		return packParent;
	}

	public void SetDebugEnabledDamage(bool value)
	{
		_curDebugEnabledDamage = value;

		for (int i = 0; i < _everyWeapon.Count; i++)
		{
			_everyWeapon[i].DebugEnabledDamage(value);
		}
	}

	public void SetDebugEnabledSlide(bool value)
	{
		_curDebugEnabledSlide = value;

		for (int i = 0; i < _everyWeapon.Count; i++)
		{
			_everyWeapon[i].DebugEnabledSlide(value);
		}
	}

	/// <summary>
	/// Unlike the debug setters, this one reaches weapons from every factory instance through the
	/// shared list.
	/// </summary>
	public void SetElementalWeaponsEnabled(bool value)
	{
		_curElementalWeaponsEnabled = value;

		for (int i = 0; i < ExistingWeapons.Count; i++)
		{
			ExistingWeapons[i].MaterialState.SetEnabled(value);
		}
	}

	/// <summary>
	/// Several types share a model: GreatSword and TwoHandedSword use LongSwordModel, Dagger uses
	/// KnifeModel and ShortSword uses SwordModel. An unlisted type logs an error and still gets a
	/// SwordModel.
	/// </summary>
	private IWeaponModel GetWeaponModel(ItemType type)
	{
		switch (type)
		{
			case ItemType.Fist:
				return new FistModel();
			case ItemType.Knife:
				return new KnifeModel();
			case ItemType.Sword:
				return new SwordModel();
			case ItemType.LongSword:
				return new LongSwordModel();
			case ItemType.Hammer:
				return new HammerModel();
			case ItemType.Shield:
				return new ShieldModel();
			case ItemType.ChainBall:
				return new FlailModel();
			case ItemType.GreatHammer:
				return new GreatHammerModel();
			case ItemType.TowerShield:
				return new TowerShieldModel();
			case ItemType.Stick:
				return new StickModel();
			case ItemType.GreatSword:
				return new LongSwordModel();
			case ItemType.TwoHandedSword:
				return new LongSwordModel();
			case ItemType.Dagger:
				return new KnifeModel();
			case ItemType.ShortSword:
				return new SwordModel();
			case ItemType.Axe:
				return new AxeModel();
			case ItemType.Spear:
				return new SpearModel();
			case ItemType.LightSaber:
				return new LightSaberModel();
			case ItemType.Cleaver:
				return new CleaverModel();
			default:
				Debug.LogError("Weapon Factory: Weapon not setup (" + type + ")");
				return new SwordModel();
		}
	}

	private IWeaponController CreateWeapon(ItemType type, Vector3 pos, GameObject existingViewObject = null)
	{
		IWeaponModel model = GetWeaponModel(type);
		bool createNew = existingViewObject == null;
		
		if (createNew)
		{
			existingViewObject = (GameObject)UnityEngine.Object.Instantiate(_weaponResourceRef.GetWeaponPrefab(type), pos,
				Quaternion.identity);
		}

		// The suffix is the shared list's count before this weapon is added, e.g. "Axe_3" when
		// three weapons already exist across factories. After Reset removes entries, a suffix can
		// repeat.
		existingViewObject.name = type + "_" + ExistingWeapons.Count;

		IWeaponView view = new WeaponView(existingViewObject);
		IMaterialStateManager stateManager = new MaterialStateManager(model.MaterialType, model, _materialsRef);
		IWeaponVisualDebug debug = new WeaponVisualDebug();

		WeaponController weapon;

		// The controller is chosen by the model's MyItemType, not the requested type. Every case
		// but Fist casts the model to IPointSpringWeaponModel, which throws InvalidCastException
		// if the model does not implement it.
		switch (model.MyItemType)
		{
			case ItemType.Fist:
				weapon = new FistWeaponController(model, view, _audio, debug, ref stateManager);
				break;
			case ItemType.Sword:
				weapon = new SwordWeaponController((IPointSpringWeaponModel)model, view, _audio, debug,
					ref stateManager);
				break;
			case ItemType.ShortSword:
				weapon = new SwordWeaponController((IPointSpringWeaponModel)model, view, _audio, debug,
					ref stateManager);
				break;
			case ItemType.LongSword:
				weapon = new SwordWeaponController((IPointSpringWeaponModel)model, view, _audio, debug,
					ref stateManager);
				break;
			case ItemType.Knife:
				weapon = new SwordWeaponController((IPointSpringWeaponModel)model, view, _audio, debug,
					ref stateManager);
				break;
			case ItemType.Dagger:
				weapon = new SwordWeaponController((IPointSpringWeaponModel)model, view, _audio, debug,
					ref stateManager);
				break;
			case ItemType.Shield:
				weapon = new ShieldWeaponController((IPointSpringWeaponModel)model, view, _audio, debug,
					ref stateManager);
				break;
			case ItemType.Hammer:
				weapon = new SwordWeaponController((IPointSpringWeaponModel)model, view, _audio, debug,
					ref stateManager);
				break;
			case ItemType.Axe:
				weapon = new SwordWeaponController((IPointSpringWeaponModel)model, view, _audio, debug,
					ref stateManager);
				break;
			case ItemType.ChainBall:
				weapon = new SwordWeaponController((IPointSpringWeaponModel)model, view, _audio, debug,
					ref stateManager);
				break;
			case ItemType.Spear:
				weapon = new SpearWeaponController((IPointSpringWeaponModel)model, view, _audio, debug,
					ref stateManager);
				break;
			case ItemType.LightSaber:
				weapon = new LightSaberWeaponController((IPointSpringWeaponModel)model, view, _audio, debug,
					ref stateManager);
				break;
			// Any other MyItemType gets a plain PointSpringWeaponController.
			default:
				weapon = new PointSpringWeaponController((IPointSpringWeaponModel)model, view, _audio, debug,
					ref stateManager);
				break;
		}

		// A new weapon follows the settings made before it.
		weapon.MaterialState.SetEnabled(_curElementalWeaponsEnabled);
		weapon.DebugEnabledDamage(_curDebugEnabledDamage);
		weapon.DebugEnabledSlide(_curDebugEnabledSlide);

		// Adding to both lists lets this factory's Reset and the shared elemental setter each
		// reach the weapon.
		ExistingWeapons.Add(weapon);
		_everyWeapon.Add(weapon);

		return weapon;
	}

	/// <summary>
	/// Every 0.5 seconds, compares the global debug flags with the cached ones. On a change it
	/// pushes the new value to every weapon of this instance. The loop never exits on its own.
	/// </summary>
	private IEnumerator EditorCheckDebugSetRoutine()
	{
		while (true)
		{
			if (Locator.GlobalSettings.WeaponDebugDamage != _curDebugEnabledDamage)
			{
				_curDebugEnabledDamage = Locator.GlobalSettings.WeaponDebugDamage;
				Debug.Log("Weapon Debug DAMAGE set to: " + _curDebugEnabledDamage);
				SetDebugEnabledDamage(Locator.GlobalSettings.WeaponDebugDamage);
			}

			if (Locator.GlobalSettings.WeaponDebugSlide != _curDebugEnabledSlide)
			{
				_curDebugEnabledSlide = Locator.GlobalSettings.WeaponDebugSlide;
				Debug.Log("Weapon Debug SLIDE set to: " + _curDebugEnabledSlide);
				SetDebugEnabledSlide(Locator.GlobalSettings.WeaponDebugSlide);
			}
			
			yield return new WaitForSeconds(0.5f);
		}
	}
}
