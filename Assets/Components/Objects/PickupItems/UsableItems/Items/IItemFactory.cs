namespace Assets.Components.Objects.PickupItems.UsableItems.Items {
	/// <summary>
	/// Makes the usable items, drums and levers, and removes them all on a reset.
	/// </summary>
	public interface IItemFactory {
		void Reset( );

		/// <summary>
		/// Wraps an item view that is already in the scene.
		/// </summary>
		void SetupExistingItem( IUsableItemViewRef itemViewRef );
	}
}
