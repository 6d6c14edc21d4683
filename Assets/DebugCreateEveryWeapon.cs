/*
 * Steps through every ItemType value and builds one weapon per call to Next, skipping None and
 * Fist. Awake clones the weapon-resource and material prefabs, parents the clones under this
 * object, feeds them with mock audio into a WeaponFactory and caches the enum values, so Awake
 * must run before the first Next. When the values run out, Next destroys the two clones, emits
 * WhenComplete and returns null. TestCreateEveryWeapon and TestPickupEveryWeapon drive it one
 * weapon at a time.
 */
using System;
using UnityEngine;
using UniRx;
using Assets.Tests.Integration.MatchResults;

public class DebugCreateEveryWeapon : MonoBehaviour
{
    /// <summary>
    /// Emits from Next whenever no weapon type remains; subscribers treat this as the end of the
    /// run.
    /// </summary>
    protected readonly ISubject<Unit> _whenComplete = new Subject<Unit>();

    #region Inspector

    [Tooltip("Reference")]
    public WeaponResourcesMB WeaponsRef;

    public MaterialVisualManager MaterialsRef;

    #endregion Inspector

    private WeaponFactory _weaponFactory;
    /// <summary>
    /// Enum.GetValues gives the values in ascending numeric order, which fixes the order weapons
    /// are produced in.
    /// </summary>
    private Array _weaponTypes;
    /// <summary>
    /// Index of the next candidate in _weaponTypes; it is advanced past every skipped type and
    /// every weapon returned.
    /// </summary>
    private int _currentIndex = 0;
    private WeaponResourcesMB _weaponRef;
    private MaterialVisualManager _matRef;

    #region Getters and Setters

    public IObservable<Unit> WhenComplete
    {
        get { return _whenComplete; }
    }

    #endregion Getters and Setters

    #region Unity Callbacks

    private void Awake()
    {
        // The factory works on these clones rather than on the inspector prefabs, and Next
        // destroys only the clones.
        _weaponRef = (WeaponResourcesMB)Instantiate(WeaponsRef);
        _weaponRef.transform.parent = this.transform;
        _matRef = (MaterialVisualManager)Instantiate(MaterialsRef);
        _matRef.transform.parent = this.transform;
        _weaponFactory = new WeaponFactory(_weaponRef, _matRef, new MockWeaponAudio());

        _weaponTypes = Enum.GetValues(typeof(ItemType));
    }

    #endregion Unity Callbacks

    public IWeaponController Next()
    {
        var found = false;

        // Past the end reads as None, so the loop below ends the list.
        var curWeaponType = _currentIndex < _weaponTypes.Length ? (ItemType)_weaponTypes.GetValue(_currentIndex) : ItemType.None;

        // Skips None and Fist; found turns true only when the index runs off the end, which also
        // ends the loop. Example with a hypothetical order None, Fist, A: from index 0, None moves
        // to 1, Fist moves to 2, A stops the loop, A is built and the index becomes 3. The next
        // call reads None past the end, steps to 4, sets found, and falls to the completion
        // branch.
        while (!found && (curWeaponType == ItemType.None || curWeaponType == ItemType.Fist))
        {
            _currentIndex++;
            if (_currentIndex < _weaponTypes.Length)
            {
                curWeaponType = (ItemType)_weaponTypes.GetValue(_currentIndex);
            }
            else
            {
                found = true;
            }
        }

        IWeaponController output = null;

        // Separates a real type from exhaustion, since after the loop curWeaponType may still be
        // None or Fist.
        if (_currentIndex < _weaponTypes.Length)
        {
            output = _weaponFactory.GetWeapon(curWeaponType, Vector3.zero);

            // Advance past the type just built so the following call starts on the next one.
            _currentIndex++;
        }
        else
        {
            // Teardown runs only here, once the list is exhausted, before completion is announced.
            Destroy(_weaponRef.gameObject);
            Destroy(_matRef.gameObject);
            _whenComplete.OnNext(Unit.Default);
        }

        return output;
    }
}
