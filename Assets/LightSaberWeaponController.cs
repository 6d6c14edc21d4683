/*
 * A sword whose blade grows when it is picked up. The constructor collapses the blade container to
 * zero depth and disables the blade collider. PickupComplete stops any running scale task and
 * starts ScaleUpRoutine. Each frame, that routine sets the Z scale to elapsed time divided by
 * total time until the scale reaches 1, then snaps to full scale and enables the collider. The
 * scale routines share the _curScale, _tempElapsedTime and _tempPerc fields, and StopScale ends
 * the previous task before a new one starts.
 */
using System;
using UnityEngine;
using System.Collections;

public class LightSaberWeaponController : SwordWeaponController
{
    private readonly LightSaberWeaponViewRefMB _lightSaberView;
    private Task _scaleTask;

    private float _scaleTimeUp = 0.5f;
    private float _scaleTimeDown;
    private float _tempElapsedTime;
    private float _tempPerc;
    private float _curScale;

    public LightSaberWeaponController(IPointSpringWeaponModel model, IWeaponView view, IWeaponAudio audio, IWeaponVisualDebug debugVisuals, ref IMaterialStateManager materialState)
        : base(model, view, audio, debugVisuals, ref materialState)
    {
        _lightSaberView = MyGameObject.GetComponent<LightSaberWeaponViewRefMB>();
        _lightSaberView.BladeContainer.localScale = new Vector3(1, 1, 0);
        _lightSaberView.BladeCollider.enabled = false;
    }

    public override void PickupComplete(ICharacterController newOwner, Transform heldPivot, Action<IUsableItemController, IPickupInfo> createJointToItem, CharacterArm handSide = CharacterArm.Null)
    {
        base.PickupComplete(newOwner, heldPivot, createJointToItem, handSide);
        StopScale();
        // Runs after base pickup, so the blade grows from the held position.
        _scaleTask = new Task(ScaleUpRoutine(_scaleTimeUp), true);
    }

    public override void Drop(ICharacterController prevOwner)
    {
        base.Drop(prevOwner);
    }

    private IEnumerator ScaleUpRoutine(float totalTime)
    {
        _tempElapsedTime = 0;
        _tempPerc = 0;

        // Example: with totalTime 0.5 at 60 frames per second, elapsed time grows by about 0.0167
        // per frame, so the scale reaches 1 after about 30 frames. _curScale is not reset here, so
        // if the blade is already at 1 the loop is skipped and the blade goes straight to full
        // scale.
        while (_curScale < 1)
        {
            _tempPerc = _tempElapsedTime / totalTime;
            _curScale = _tempPerc;
            _lightSaberView.BladeContainer.localScale = new Vector3(1, 1, _curScale);
            _tempElapsedTime += Time.deltaTime;
            yield return null;
        }
        _curScale = 1f;
        _lightSaberView.BladeContainer.localScale = Vector3.one;
        _lightSaberView.BladeCollider.enabled = true;
    }

    private IEnumerator ScaleDownRoutine(float totalTime)
    {
        _tempElapsedTime = 0;
        _tempPerc = 0;

        // Ends just above zero and then leaves a 0.01 depth rather than a zero depth.
        while (_curScale > 0.01f)
        {
            _tempPerc = _tempElapsedTime / totalTime;
            _curScale = 1 - _tempPerc;
            _lightSaberView.BladeContainer.localScale = new Vector3(1, 1, _curScale);
            _tempElapsedTime += Time.deltaTime;
            yield return null;
        }
        _curScale = 0;
        _lightSaberView.BladeContainer.localScale = new Vector3(1, 1, 0.01f);
    }

    private void StopScale()
    {
        if (_scaleTask != null)
        {
            _scaleTask.Stop();
            _scaleTask = null;
        }
    }
}
