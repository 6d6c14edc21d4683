/*
 * Drives gamepad rumble through four vibration routines: left weapon hits, right weapon hits, item
 * pickup and humanoid damage. Event methods start a routine with a time, strength and curve taken
 * from VibrationValues. HandleUpdate then reads each routine's current level and sends the damage
 * level and both weapon levels, scaled by their group multipliers, to the input device. Every
 * method that does anything checks the global vibration setting first, and while time is paused
 * HandleUpdate sends zeros instead.
 */
using Foundation.Tasks;
using UnityEngine;

internal class VibrationController : IVibrationController
{
    private readonly IInputDeviceController _device;
    private readonly VibrationValues _vibrationValues;
    private readonly Easing _ease = new Easing();

    /// <summary>
    /// Each routine is a separate channel, so a new hit on one side does not restart the other
    /// side.
    /// </summary>
    private readonly IVibrateRoutine _weaponHitLeft = new VibrateRoutine("WeaponHitLeft");
    private readonly IVibrateRoutine _weaponHitRight = new VibrateRoutine("WeaponHitRight");
    private readonly IVibrateRoutine _pickupItem = new VibrateRoutine("PickupItem");
    private readonly IVibrateRoutine _characterHumanoidDamage = new VibrateRoutine("CharacterHumanoidDamage");

    public VibrationController(IInputDeviceController device, VibrationValues vibrationValues)
    {
        _device = device;
        _vibrationValues = vibrationValues;
    }

    /// <summary>
    /// The device only receives new levels when this runs, so started routines take effect only
    /// while it keeps being called.
    /// </summary>
    public void HandleUpdate()
    {
        if (Locator.GlobalSettings.GamepadVibration)
        {
            // Here Time is UnityEngine.Time. At a time scale of 0 all motors are sent zeros
            // instead of the routines' levels.
            if (Time.timeScale > 0)
            {
                // Damage goes in the second argument and the weapon channels in the third and
                // fourth, left then right.
                _device.Vibrate(0,
                    _characterHumanoidDamage.Vibration * _vibrationValues.CharacterMultiplier,
                    _weaponHitLeft.Vibration * _vibrationValues.WeaponMultiplier,
                    _weaponHitRight.Vibration * _vibrationValues.WeaponMultiplier);
            }
            else
            {
                _device.Vibrate(0, 0, 0, 0);
            }
        }
    }

    /// <summary>
    /// Strength scales both time and magnitude. A strength of 0.5 with the default time 0.1 and
    /// multiplier 1 starts a routine with time 0.05 and strength 0.5. Both sides start when side is
    /// Both.
    /// </summary>
    public void WeaponHitEnvironment(CharacterArm side, float strengthPerc)
    {
        if (Locator.GlobalSettings.GamepadVibration)
        {
            if (side == CharacterArm.Left || side == CharacterArm.Both)
            {
                _weaponHitLeft.Start(_vibrationValues.WeaponHitEnvironmentTime * strengthPerc,
                    _vibrationValues.WeaponHitEnvironmentMultiplier * strengthPerc, _vibrationValues.WeaponHitEnvironmentCurve);
            }
            if (side == CharacterArm.Right || side == CharacterArm.Both)
            {
                _weaponHitRight.Start(
                    _vibrationValues.WeaponHitEnvironmentTime * strengthPerc,
                    _vibrationValues.WeaponHitEnvironmentMultiplier * strengthPerc, _vibrationValues.WeaponHitEnvironmentCurve);
            }
        }
    }

    /// <summary>
    /// Uses the same scaling as environment hits, with the weapon-on-weapon values, which have no
    /// defaults in VibrationValues.
    /// </summary>
    public void WeaponHitWeapon(CharacterArm side, float strengthPerc)
    {
        if (Locator.GlobalSettings.GamepadVibration)
        {
            if (side == CharacterArm.Left || side == CharacterArm.Both)
            {
                _weaponHitLeft.Start(_vibrationValues.WeaponHitWeaponTime * strengthPerc,
                    _vibrationValues.WeaponHitWeaponMultiplier * strengthPerc, _vibrationValues.WeaponHitWeaponCurve);
            }
            if (side == CharacterArm.Right || side == CharacterArm.Both)
            {
                _weaponHitRight.Start(_vibrationValues.WeaponHitWeaponTime * strengthPerc,
                    _vibrationValues.WeaponHitWeaponMultiplier * strengthPerc, _vibrationValues.WeaponHitWeaponCurve);
            }
        }
    }

    /// <summary>
    /// Only the magnitude follows strength here; the time stays at WeaponHitCharacterTime for every
    /// hit.
    /// </summary>
    public void WeaponHitCharacter(CharacterArm side, float strengthPerc)
    {
        if (Locator.GlobalSettings.GamepadVibration)
        {
            if (side == CharacterArm.Left || side == CharacterArm.Both)
            {
                _weaponHitLeft.Start(_vibrationValues.WeaponHitCharacterTime,
                    _vibrationValues.WeaponHitCharacterMultiplier * strengthPerc, _vibrationValues.WeaponHitCharacterCurve);
            }
            if (side == CharacterArm.Right || side == CharacterArm.Both)
            {
                _weaponHitRight.Start(_vibrationValues.WeaponHitCharacterTime,
                    _vibrationValues.WeaponHitCharacterMultiplier * strengthPerc, _vibrationValues.WeaponHitCharacterCurve);
            }
        }
    }

    public void WeaponSlide(CharacterArm side, float strengthPerc)
    {
    }

    public void WeaponCleave(CharacterArm side, float strengthPerc)
    {
    }

    public void ItemPickup(CharacterArm side, ItemType type)
    {
    }

    public void ItemDrop(CharacterArm side)
    {
    }

    /// <summary>
    /// Uses the item pickup routine with the coin values.
    /// </summary>
    public void CoinPickup()
    {
        if (Locator.GlobalSettings.GamepadVibration)
        {
            _pickupItem.Start(_vibrationValues.CoinPickupTime, _vibrationValues.CoinPickupMultiplier, _vibrationValues.CoinPickupCurve);
        }
    }

    public void CrownPickup()
    {
    }

    public void ArmourPickup()
    {
    }

    public void HumanoidDeath(IDamageInfo info)
    {
    }

    /// <summary>
    /// Uses fixed values regardless of the damage info passed in.
    /// </summary>
    public void HumanoidDamage(IDamageInfo info)
    {
        if (Locator.GlobalSettings.GamepadVibration)
        {
            _characterHumanoidDamage.Start(_vibrationValues.HumanoidDamageTime, _vibrationValues.HumanoidDamageMultiplier, _vibrationValues.HumanoidDamageCurve);
        }
    }

    public void HumanoidHitEnvironment()
    {
    }

    public void HumanoidLowHealth(float perc)
    {
    }

    public void SoulSpawn()
    {
    }

    public void SoulIncarnate(float livesRemainingPerc = 0.7f)
    {

    }

    public void SoulDisincarnate()
    {

    }

    public void PlayerOutOfLives()
    {
    }
}
