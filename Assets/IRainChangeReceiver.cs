/// <summary>
/// Receives a rain value through SetValue as a single float.
/// </summary>
public interface IRainChangeReceiver {
    void SetValue(float value);
}
