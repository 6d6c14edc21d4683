/// <summary>
/// Status of a controls receiver; nothing reads it yet.
/// </summary>
public class InputStatus
{
}
