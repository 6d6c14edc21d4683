/// <summary>
/// Logs messages by debug type, with separate calls for errors and warnings.
/// </summary>
public interface ITerminalLog {
    void Log(string message, DebugType type);
    void LogError(string message);
    void LogWarning(string message);
}
