using UnityEngine;

/// <summary>
/// Turns the listed item helpers on while the item is in use and off when it is released. Helpers
/// left out of the list keep running either way.
/// </summary>
public class SetItemInUseComponents : MonoBehaviour
{
    [SerializeField]
    private ItemUseComponent[] _components = new ItemUseComponent[0];

    public void SetInUse(bool value)
    {
        for (int i = 0; i < _components.Length; i++)
        {
            _components[i].enabled = value;
        }
    }
}
