/// <summary>
/// Combines the object view and the usable item view with a drum hit call that takes a pitch and a
/// hardness.
/// </summary>
interface IDrumView : IObjectView, IUsableItemView{
	void DrumHit (float pitch, float hardness);
}
