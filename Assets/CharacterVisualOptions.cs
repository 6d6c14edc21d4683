/// <summary>
/// Twenty-two values numbered 0 to 21; Null is 0, so an unset field holds Null.
/// </summary>
public enum CharacterVisualOptions
{
    Null,
    Magenta,
    Purple,
    Purple1,
    Purple2,
    Purple3,
    Purple4,
    Indigo,
    Blue,
    Blue2,
    Cyan,
    Green,
    Green1,
    Green2,
    Green3,
    Green4,
    Lime,
    Yellow,
    Orange,
    Red,
    White,
    Black
}
