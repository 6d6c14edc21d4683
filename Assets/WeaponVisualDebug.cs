/*
 * Shows colored debug markers on a weapon, one for whether it can deal damage and one for whether
 * it is sliding. The handlers record damage and slide state even while markers are off. The enable
 * methods create or destroy markers parented to the transform supplied by SetWeapon.
 */
using UnityEngine;
using Object = UnityEngine.Object;
public class WeaponVisualDebug : IWeaponVisualDebug
{
    private GameObject _visualDamage, _visualSlide;
    private Renderer _rendererDamage, _rendererSlide;
    private IWeaponController _weapon;

    /// <summary>
    /// _canDamage and _isSliding are kept while markers are off, so a marker created later starts
    /// in the current color.
    /// </summary>
    private bool _debugEnabledDamage, _debugEnabledSlide, _canDamage, _isSliding;
    private readonly Color _colorDamageTrue = Color.green;
    private readonly Color _colorDamageFalse = Color.red;
    private readonly Color _colorCheckStart = Color.yellow;
    private readonly Color _colorCheckFinish = Color.black;




    public void DebugEnabledDamage(bool value)
    {
        // Acts only on a change of value, so enabling twice doesn't spawn a second marker.
        if (value != _debugEnabledDamage)
        {
            _debugEnabledDamage = value;

            if (value)
            {
                // Without a weapon transform the flag is still set but no marker exists.
                if (_weapon != null && _weapon.MyTransform != null)
                {
                    _visualDamage = (GameObject)Object.Instantiate(ResourceDumpMB.Instance.DebugVisualPrefab);
                    // Scale is set while the marker is a root object, and parenting keeps world
                    // scale, so its world size ignores the weapon's scale; localPosition comes
                    // after parenting because parenting keeps world position.
                    _visualDamage.transform.localScale = Vector3.one * 0.5f;
                    _visualDamage.transform.parent = _weapon.MyTransform;
                    _visualDamage.transform.localPosition = Vector3.zero;
                    _rendererDamage = _visualDamage.GetComponent<Renderer>();

                    if (_canDamage)
                    {
                        _rendererDamage.material.color = _colorDamageTrue;
                    }
                    else
                    {
                        _rendererDamage.material.color = _colorDamageFalse;
                    }
                }
            }
            else
            {
                Object.Destroy(_visualDamage);
            }
        }
    }

    public void DebugEnabledSlide(bool value)
    {
        if (value != _debugEnabledSlide)
        {
            _debugEnabledSlide = value;

            if (value)
            {
                if (_weapon != null && _weapon.MyTransform != null)
                {
                    _visualSlide = (GameObject)Object.Instantiate(ResourceDumpMB.Instance.DebugVisualPrefab);
                    _visualSlide.transform.localScale = Vector3.one * 0.25f;
                    _visualSlide.transform.parent = _weapon.MyTransform;
                    // One local unit along the weapon's forward axis, clear of the damage marker
                    // at its origin.
                    _visualSlide.transform.localPosition = Vector3.forward * 1;
                    _rendererSlide = _visualSlide.GetComponent<Renderer>();

                    // The slide marker reuses the damage colors: green while sliding, red
                    // otherwise.
                    if (_isSliding)
                    {
                        _rendererSlide.material.color = _colorDamageTrue;
                    }
                    else
                    {
                        _rendererSlide.material.color = _colorDamageFalse;
                    }
                }
            }
            else
            {
                Object.Destroy(_visualSlide);
            }
        }
    }

    /// <summary>
    /// Marks a damage check starting (yellow) or finishing (black) without changing _canDamage, so
    /// the next HandleCanDamage or re-enable restores green or red.
    /// </summary>
    public void HandleCanDamageCheck(bool value)
    {
        if (_debugEnabledDamage)
        {
            if (value)
            {
                _rendererDamage.material.color = _colorCheckStart;
            }
            else
            {
                _rendererDamage.material.color = _colorCheckFinish;
            }
        }
    }

    public void HandleCanDamage(bool value)
    {
        _canDamage = value;

        if (_debugEnabledDamage)
        {
            if (value)
            {
                _rendererDamage.material.color = _colorDamageTrue;
            }
            else
            {
                _rendererDamage.material.color = _colorDamageFalse;
            }
        }
    }

    public void HandleSlideGiven()
    {
        _isSliding = true;

        if (_debugEnabledSlide)
        {
            _rendererSlide.material.color = _colorDamageTrue;
        }
    }

    public void HandleSlideEnd()
    {
        _isSliding = false;

        if (_debugEnabledSlide)
        {
            _rendererSlide.material.color = _colorDamageFalse;
        }
    }

    /// <summary>
    /// Needed before enabling either marker, since markers attach to this weapon's transform.
    /// </summary>
    public void SetWeapon(IWeaponController weapon)
    {
        _weapon = weapon;
    }

    /// <summary>
    /// Destroys both markers but leaves the enabled flags set.
    /// </summary>
    public void MyDestroy()
    {
        Object.Destroy(_visualDamage);
        Object.Destroy(_visualSlide);
    }
}
