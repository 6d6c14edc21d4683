/// <summary>Number of threads to use for pathfinding.</summary>
public enum ThreadCount {
	/// <summary>
	/// The negative values tell the pathfinder to pick the thread count itself.
	/// </summary>
	AutomaticLowLoad = -1,
	AutomaticHighLoad = -2,
	None = 0,
	One = 1,
	Two = 2,
	Three = 3,
	Four = 4,
	Five = 5,
	Six = 6,
	Seven = 7,
	Eight = 8
}
