/// <summary>
/// Team choices: Null, green or purple.
/// </summary>
public enum TeamOption {
    Null,

    Green,
    Purple
}
