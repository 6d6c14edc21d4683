/*
 * Builds a single weapon of the inspector-chosen ItemType at the world origin. Awake makes the
 * WeaponFactory from fresh clones of the two prefabs and mock audio, and Start asks it for the
 * weapon; Unity runs every Awake before Start, so the factory exists by then. The clones are not
 * parented or destroyed, and the returned controller is not kept.
 */
using UnityEngine;

public class DebugCreateWeapon : MonoBehaviour
{
    #region Inspector

    [Tooltip("Reference")]
    public WeaponResourcesMB WeaponsRef;

    public MaterialVisualManager MaterialsRef;

    [Tooltip("Settings")]
    public ItemType Type;

    #endregion Inspector

    private WeaponFactory _weaponFactory;

    #region Unity Callbacks

    private void Awake()
    {
        _weaponFactory = new WeaponFactory((WeaponResourcesMB)Instantiate(WeaponsRef), (MaterialVisualManager)Instantiate(MaterialsRef), new MockWeaponAudio());
    }

    private void Start()
    {
        _weaponFactory.GetWeapon(Type, Vector3.zero);
    }

    #endregion Unity Callbacks
}
