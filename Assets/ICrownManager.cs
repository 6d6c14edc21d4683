/// <summary>
/// Declares one switch that enables or disables the crown manager.
/// </summary>
public interface ICrownManager {
	void SetEnabled (bool value);
}
