/*
 * Turns one hand's action value into a drum hit each time the value reaches 1. A falling value
 * moves the starting point to the current value and clears the step history. Rises and steady
 * partial holds add step sizes to that history. On reaching 1, the hardness is the travel from the
 * starting point times the speed.
 */
using System.Collections.Generic;
using UnityEngine;
internal class DrumInputProcessor {
    private const float SpeedCalcMax = 20;
    private readonly IDrumView _view;
    private readonly float _pitch;

    private float _hitSpeed;
    private float _prevInputValue;
    private float _inputStartingPoint;
    
    private readonly List<float> _speedCalcActions = new List<float> ();

    
    public DrumInputProcessor( IDrumView view, float pitch ) {
        _view   = view;
        _pitch  = pitch;
    }
    
    public void HandleInput( float value ) {
        if( _prevInputValue - value > 0.0f ) {
            _inputStartingPoint = value;
            _speedCalcActions.Clear( );
        }
        else if( _prevInputValue - value < 0.0f ) {
            if( _speedCalcActions.Count > SpeedCalcMax ) { _speedCalcActions.RemoveAt( 0 ); }
            _speedCalcActions.Add( Mathf.Abs( _prevInputValue - value ) );
        }
        else if( value != 0.0f && value != 1.0f && _prevInputValue != 1.0f ) {
            if( _speedCalcActions.Count > SpeedCalcMax ) { _speedCalcActions.RemoveAt( 0 ); }
            _speedCalcActions.Add( 0.0f );
        }

        
        // This fires once per press, because holding at 1 leaves the previous value at 1.
        if( value == 1 && _prevInputValue != 1.0f ) {
            _hitSpeed = CalculateSpeed( _speedCalcActions, ref _hitSpeed );
            _view.DrumHit( _pitch, ( 1.0f - _inputStartingPoint ) * _hitSpeed );
        }

        _prevInputValue = value;
    }

    /// <summary>
    /// Adds the history onto the passed speed and divides by the count, or sets the speed to 1 when
    /// the history is empty. For example, from 0 with steps of 0.5 and 0.5, it gives 0.5.
    /// </summary>
    private float CalculateSpeed( List<float> speedHistory, ref float speed ) {
        if( speedHistory.Count >= 1 ) {
            for( int i = 0; i < speedHistory.Count; i++ ) {
                speed += speedHistory[i];
            }
            speed /= speedHistory.Count;
        } 
        else {
            speed = 1;
        }
        return speed;
    }

}
