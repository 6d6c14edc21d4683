/*
 * Turns the right hand's action value into a drum hit when that value is let go to zero, with the
 * left hand's value setting the pitch. While the value rises, the latest height is kept as the
 * peak and the drop history is cleared. While it falls, each drop is stored. On reaching zero, the
 * peak and the average drop give the hardness, and then both are reset.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Components.Objects.PickupItems.UsableItems {
	internal class DrumItem_HitOnRelease : UsableItemController {
	    private const float SpeedCalcMax    = 20;
	    
		private float _pitch;
		private float _hitHardness;
		private float _prevRightAction;
		private float _maxHeightThisHit;
		private readonly IDrumView _view;
		/// <summary>
		/// A hit at or below this hardness is not played, so repeated zeros after a release never
		/// hit, because the peak is then 0.
		/// </summary>
		private float _minHitToCancel   = 0.03f;
		public readonly List<float> SpeedCalcActions = new List<float>( );

	    public DrumItem_HitOnRelease( IUsableItemModel model, IDrumView view, ref IMaterialStateManager materialState ) : base( model, view, ref materialState ) {
			_view		= view;
		}
		
		public override void ActionInput( CharacterArm side, float value ) {

			if(side == CharacterArm.Left) {
				_pitch = value;
			} else if(side == CharacterArm.Right) {
				
				// Record values 
				if( _prevRightAction - value > 0.0f ) {
					// The history keeps at most 21 drops: once it holds 21, the oldest is removed
					// before each add.
					if( SpeedCalcActions.Count > SpeedCalcMax ) { SpeedCalcActions.RemoveAt( 0 ); }
					SpeedCalcActions.Add( _prevRightAction - value );
				}
				else if( _prevRightAction - value < 0.0f ) {
					SpeedCalcActions.Clear( );
					_maxHeightThisHit = value;
				}
				
				
				// What do we do now that we're releaesed?
				if( value == 0 ) {
					float actionSpeed = 0f;
					if( SpeedCalcActions.Count >= 1 ) {
						for( int i = 0; i < SpeedCalcActions.Count; i++ ) {
							actionSpeed += SpeedCalcActions[i];
						}
						actionSpeed /= SpeedCalcActions.Count;
					} else {
						actionSpeed = 1.0f;
					}
					
					// For example, a peak of 0.8 released in drops of 0.4 and 0.4 gives 0.8 * 0.4
					// * 2 = 0.64. With no recorded drops, the speed is 1.
					_hitHardness  = _maxHeightThisHit;
					_hitHardness *= actionSpeed;
					_hitHardness *= 2.0f; // On 1st prototype tests, this seemed better. Played around.
					_hitHardness  = Mathf.Min( _hitHardness, 1.0f );
					
					if( _hitHardness > _minHitToCancel ) {
						Debug.Log( "Do Drum hit. Pitch: " + _pitch + ". Hardness: " + _hitHardness );
						_view.DrumHit( _pitch, _hitHardness );
					}
					
					_maxHeightThisHit	= 0;
					SpeedCalcActions.Clear( );
				}
				_prevRightAction = value;
			}	
		}

		public override void AxisInput( Vector2 value ) {}
		public override void GrabInput( CharacterArm side, float value ) {}

	}
}
