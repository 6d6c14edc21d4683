/// <summary>
/// Three values, 0 to 2; In is the default.
/// </summary>
public enum EaseMode
{
    In,
    Out,
    InOut
}
