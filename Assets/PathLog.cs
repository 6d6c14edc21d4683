/// <summary>
/// How much the pathfinder logs.
/// </summary>
public enum PathLog {
	None,
	// Normal logging
	Normal,
	// A lot of logging
	Heavy,

	/// <summary>
	/// InGame shows the log inside the game.
	/// </summary>
	InGame,

	// Only log errors
	OnlyErrors
}
