/*
 * Tracks the active slides, at most one per origin weapon rigidbody. It creates, updates or ends
 * SlideController instances on behalf of DamageController, and relays slides that end by
 * themselves back to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlideManager : ISlideManager
{
	private readonly List<ISlideController> _slideList = new List<ISlideController>();

	private readonly DamageController _damageController;
    
    private readonly IWeaponAudio _weaponAudio;
    private ISlideController _tempSlide;

	public SlideManager(DamageController damageController, IWeaponAudio weaponAudio)
    {
		_damageController = damageController;
        _weaponAudio = weaponAudio;
	}

	public int SlideCount { get { return _slideList.Count; } }

	/// <summary>
	/// Updates the slide of this info's origin weapon if one exists, otherwise starts a new one,
	/// and returns it either way.
	/// </summary>
	public ISlideController HandleSlide(IDamageInfo info, string objectSound, string material)
	{
		_tempSlide = GetExistingSlide(info.OriginWeapon);

		if (_tempSlide != null)
		{
			_tempSlide.UpdateSlide(info);
		}
		else
		{
			_tempSlide = NewSlide(info, objectSound, material);
		}

		return _tempSlide;
	}

	/// <summary>
	/// Returns the ended slide, or null if that weapon had none, which DamageController uses to
	/// decide whether to notify the receiver.
	/// </summary>
	public ISlideController HandleSlideEnd(IDamageInfo info)
	{
		_tempSlide = GetExistingSlide(info.OriginWeapon);

		if (_tempSlide != null)
		{
			_tempSlide.EndSlide(info);
			_slideList.Remove(_tempSlide);
		}

		return _tempSlide;
	}

	/// <summary>
	/// The slide is removed before DamageController is told, so its count check sees the list
	/// without it.
	/// </summary>
	public void HandleSlideEndedSelf(SlideController endedSlide)
	{
		_slideList.Remove(endedSlide);
		_damageController.HandleSlideEndedSelf();
	}

	/// <summary>
	/// Matches on the weapon's rigidbody and dereferences weapon, so the info's OriginWeapon must
	/// be non-null.
	/// </summary>
	private ISlideController GetExistingSlide(IWeaponController weapon)
	{
		for (int i = 0; i < _slideList.Count; i++)
		{
			ISlideController temp = _slideList[i];

			if (temp.OriginRigidbody == weapon.MyRigidbody)
			{
				return temp;
			}
		}

		return null;
	}

	private ISlideController NewSlide(IDamageInfo info, string objectSound, string material)
	{
        _tempSlide = new SlideController(this, info, objectSound, material, _weaponAudio);
		_slideList.Add(_tempSlide);
		return _tempSlide;
	}
    
}
