/// <summary>
/// Two values, 0 and 1; Connection is the default.
/// </summary>
public enum ConnectionType
{
	Connection,
	ModifyNode
}
