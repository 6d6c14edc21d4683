/// <summary>
/// Manages equipment by body location: it takes a connection view, receives equipment, handles
/// death, drops or destroys pieces, and returns what is at a location.
/// </summary>
public interface IEquipmentManager {
	void SetView (EquipmentConnectionRef con);
	void HandleEquipmentReceived (IEquipmentController equipment);
	void HandleDeath (IDamageInfo info);
	void Destroy (CharacterBodyLocation type);
	IEquipmentController GetEquipmentAt (CharacterBodyLocation location);
	void Drop (IEquipmentController value);
}
