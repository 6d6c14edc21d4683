/// <summary>
/// Supplies a fixed resource path string for the deathmatch win music cue.
/// </summary>
internal static class AudioConfig
{
	public static string WinDeathmatch { get { return "Music/Cues/DM_Victory"; } }
}
