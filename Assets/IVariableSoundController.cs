/// <summary>
/// Sound with a setup call, a volume, and an intensity driven by a speed.
/// </summary>
public interface IVariableSoundController {
    void Setup();
    void SetVolume(float value);
    void UpdateIntensity(float speed);
}
