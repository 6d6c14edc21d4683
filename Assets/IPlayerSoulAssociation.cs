/// <summary>
/// Pairs a player with a soul controller.
/// </summary>
public interface IPlayerSoulAssociation 
{
    IPlayerController Player { get; }

    ISoulController Soul { get; }
}
