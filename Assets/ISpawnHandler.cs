/// <summary>
/// Handles setup of a new player controller.
/// </summary>
public interface ISpawnHandler {
	void SetupNewPlayer( IPlayerController value );
}
