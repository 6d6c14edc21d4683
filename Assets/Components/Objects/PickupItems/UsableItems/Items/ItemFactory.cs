/*
 * Builds drum and lever items as a model, a material state manager, a view and a controller around
 * one GameObject. That GameObject is either a new prefab copy at the given position or one already
 * in the scene. Every controller built is kept so that Reset can destroy them all together.
 * SetupExistingItem picks the builder from the view reference's item type and passes in its
 * GameObject, so the zero position is used only if that GameObject is null.
 */
using Assets.Components.Objects.PickupItems.UsableItems.Items.ItemTypes;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
namespace Assets.Components.Objects.PickupItems.UsableItems.Items {
	internal class ItemFactory : IItemFactory {
		private readonly ResourceDumpMB					_resources;
		private readonly IMaterialVisualsManager		_materialsRef;

		/// <summary>
		/// Holds every controller made here; Reset calls MyDestroy on each one and then empties the
		/// list.
		/// </summary>
		private readonly List<IUsableItemController>	_everyItem	= new List<IUsableItemController>();


		public ItemFactory(ResourceDumpMB resources, IMaterialVisualsManager materialsRef) {
			_resources		= resources;
			_materialsRef	= materialsRef;
		}

		public void Reset( ) {
			for( int i = 0; i < _everyItem.Count; i++ ) {
				IUsableItemController item = _everyItem[i];
				item.MyDestroy( );
			}

			_everyItem.Clear( );
		}

		public IUsableItemController CreateDrum( Vector3 pos, GameObject existingViewRef = null ) {
			if( existingViewRef == null ) { existingViewRef = (GameObject)Object.Instantiate( _resources.DrumPrefab, pos, Quaternion.identity ); }

			IUsableItemModel model		= new DrumModel( );
			IMaterialStateManager matRef= new MaterialStateManager( model.MaterialType, model, _materialsRef );
	        IDrumView view				= new DrumView( existingViewRef );

	        // Drums are built with the hit-on-press controller, so each hand plays through its own
	        // input processor.
	        DrumItem_HitOnPress item	= new DrumItem_HitOnPress( model, view, ref matRef );

			_everyItem.Add( item );

			return item;
		}

		public IUsableItemController CreateLever( Vector3 pos, GameObject existingViewRef = null ) {
			if( existingViewRef == null ) { existingViewRef = (GameObject)Object.Instantiate( _resources.LeverPrefab, pos, Quaternion.identity ); }

			IUsableItemModel model		= new LeverModel( );
			IMaterialStateManager matRef= new MaterialStateManager( model.MaterialType, model, _materialsRef );
	        ILeverView view				= new LeverView( existingViewRef );

	        LeverItem item				= new LeverItem( model, view, ref matRef );

			_everyItem.Add( item );

			return item;
		}

		public void SetupExistingItem( IUsableItemViewRef itemViewRef ) {
			if( itemViewRef.ItemType == ItemType.Drum ) {
				CreateDrum( Vector3.zero, itemViewRef.MyGameObject );
			}
			else if( itemViewRef.ItemType == ItemType.Lever ) {
				CreateLever( Vector3.zero, itemViewRef.MyGameObject );
			} else {
				// Any other item type gets no controller, only an error log.
				Debug.LogError( "Item type not setup for SetupExistingItem in ItemFactory. Type: " + itemViewRef.ItemType );
			}
		}
	}
}
