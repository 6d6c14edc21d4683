/// <summary>Tells if a path has been calculated or not</summary>
public enum PathCompleteState {
	/// <summary>The path has not yet been calculated</summary>
	NotCalculated = 0,

	/// <summary>An error occured while calculating the path</summary>
	Error = 1,

	/// <summary>The path has been calculated without errors, it's got a valid result</summary>
	Complete = 2,

	/// <summary>The path has been calculated, but no direct path was found.</summary>
	Partial = 3
}
