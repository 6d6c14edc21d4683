/*
 * Lets AI code drive a character through the same input streams a human device feeds, by pushing
 * values straight into the base class's subjects instead of reading hardware.
 */
using UnityEngine;
using UniRx;

public class AIInputDeviceControllerIC : InputDeviceControllerBase
{
  
  public AIInputDeviceControllerIC()
  {
    MyInputDevice = InControl.InputDevice.Null;
    _config = new InputControlsConfig();
  }

  /// <summary>
  /// There is no device to read, so input arrives only through the Press, Turn and Move calls.
  /// </summary>
  public override void Poll() {}

  public void PressActionOne()
  {
    _whenActionOne.OnNext(1f);
    Debug.Log("AI pressed action one");
  }

  public void PressStart()
  {
    _whenStartPressed.OnNext(1f);
    Debug.Log("AI pressed start");
  }

  public void TurnUpperbody(Vector3 direction)
  {
    // Only x and z are kept, so (1, 5, 2) becomes (1, 2).
    _whenUpperAxis.OnNext(new Vector2(direction.x, direction.z));
  }

  public void MoveLowerbody(Vector3 direction)
  {
    _whenLowerAxis.OnNext(new Vector2(direction.x, direction.z));
  }

}
