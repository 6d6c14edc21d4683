using UnityEngine;

/// <summary>
/// Base of the item helpers that SetItemInUseComponents turns on while the item is held and off
/// when it is dropped.
/// </summary>
public abstract class ItemUseComponent : MonoBehaviour
{
}
