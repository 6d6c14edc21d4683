/*
 * Checks the lever's local rotation in an endless coroutine owned by a Task, which yields after
 * each check. It sends the receiver 1 when the lever is pushed past 20 degrees and -1 when it is
 * pulled into the 180 to 340 band, and it sends each value only when the value changes. MyDestroy
 * stops that Task.
 */
using System.Collections;
using UnityEngine;
internal class LeverItem : UsableItemController {
    private readonly ILeverView _leverView;
    
    private float _curValue;
    
    private Task _updateSub;


    public LeverItem( IUsableItemModel model, ILeverView view, ref IMaterialStateManager materialState ) : base( model, view, ref materialState ) {
        _leverView      = view;
        _updateSub      = new Task( HandleUpdate( ), true );
    }

    private IEnumerator HandleUpdate( ) {
        while( true ) {
            // Lever: Normally rest at -18, up to 28
            if( _curValue != 1 && _leverView.MyTransform.localRotation.eulerAngles.x < 180 ) {
                if( _leverView.MyTransform.localRotation.eulerAngles.x > 20 ) {
                    _curValue = 1;
                    _leverView.InputReceiver.ReceiveInput( _curValue );
                }
            }
            else if( _curValue != -1 && _leverView.MyTransform.localRotation.eulerAngles.x > 180 && _leverView.MyTransform.localRotation.eulerAngles.x < 340 ) {
                _curValue = -1;
                _leverView.InputReceiver.ReceiveInput( _curValue );
            }
            yield return null;
        }
    }
    
    
    public override void ActionInput( CharacterArm side, float value ) {}
    public override void AxisInput( Vector2 value ) {}
    public override void GrabInput( CharacterArm side, float value ) {}

    public override void MyDestroy( ) {
        base.MyDestroy( );
        
        _updateSub.Stop( );
        _updateSub = null;
    }
}
