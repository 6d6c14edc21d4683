using UnityEngine;

/// <summary>
/// Objects that can be navigated to in the world menu.
/// </summary>
public interface IMenuLocation 
{
    /// <summary>
    /// The location of this object that should be navigated to in order to interact with it.
    /// </summary>
    Vector3 MenuLocation { get; }
}
