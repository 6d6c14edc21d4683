/// <summary>
/// Receives wind info through SetWind.
/// </summary>
public interface IWindChangeReceiver {
    void SetWind(IWindChangeInfo info);
}
