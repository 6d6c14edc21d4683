/// <summary>
/// Every player must exist with an input controller
/// </summary>
public interface IPlayerInputController 
{
    /// <summary>
    /// Always present for a player.
    /// </summary>
    IInputDeviceController Device { get; }
}
