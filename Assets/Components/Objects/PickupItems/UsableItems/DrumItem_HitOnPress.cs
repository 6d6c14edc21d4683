/*
 * Routes each hand's action input on a held drum to its own DrumInputProcessor: the left hand
 * plays at pitch 1 and the right at pitch 0, and both send hits to the same drum view. Axis and
 * grab input are ignored.
 */
using UnityEngine;
namespace Assets.Components.Objects.PickupItems.UsableItems {
	internal class DrumItem_HitOnPress : UsableItemController {
		private readonly IDrumView _view;

		private readonly DrumInputProcessor _leftInputProcessor;
		private readonly DrumInputProcessor _rightInputProcessor;

		public DrumItem_HitOnPress( IUsableItemModel model, IDrumView view, ref IMaterialStateManager materialState ) : base( model, view, ref materialState ) {
			_view				= view;

			_leftInputProcessor	= new DrumInputProcessor( _view, 1 );
			_rightInputProcessor= new DrumInputProcessor( _view, 0 );
		}

		public override void ActionInput( CharacterArm side, float value ) {
			if(side == CharacterArm.Left) {
				_leftInputProcessor.HandleInput( value );
			} else if(side == CharacterArm.Right) {
				_rightInputProcessor.HandleInput( value );
			}
		}

		public override void AxisInput( Vector2 value ) {}
		public override void GrabInput( CharacterArm side, float value ) {}
	}
}
