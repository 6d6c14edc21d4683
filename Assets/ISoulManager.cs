/// <summary>
/// Creates a soul controller for an id and a visual option.
/// </summary>
public interface ISoulManager {
    ISoulController Create(int id, IVisualOptionModel visualOption);
}
