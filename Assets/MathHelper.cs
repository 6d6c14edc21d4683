/// <summary>
/// Maths on doubles that Mathf, which works in floats, does not cover.
/// </summary>
public static class MathHelper
{
    /// <summary>
    /// Unclamped: an amount of 0 gives from, 1 gives to, and 2 goes as far again past to.
    /// </summary>
    public static float Lerp(double from, double to, double amount)
    {
        return (float)(from + ((to - from) * amount));
    }
}
