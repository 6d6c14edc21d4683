/// <summary>
/// A terminal message: its text and its debug type.
/// </summary>
public interface ITerminalMessage {
    string Message { get; }
    DebugType Type { get; }
}
