/// <summary>Internal state of a Path (used internally)</summary>
public enum PathState {
	/// <summary>
	/// Order a path moves through, from creation to being returned.
	/// </summary>
	Created,
	PathQueue,
	Processing,
	ReturnQueue,
	Returned
}
