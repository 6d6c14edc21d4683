/// <summary>
/// Terminal log that can also be given its view references.
/// </summary>
public interface ITerminalController : ITerminalLog {
    void SetViewRef(ITerminalViewRef viewRef);
}
