/*
 * Wraps the Camera on a CameraView behind an interface that the camera modes use. SetView must run
 * before any property or setter that reads _view or _camera. Fades go through the canvas singleton
 * and not through the camera.
 */
using UniRx;
using UnityEngine;

public interface ICameraController
{
    void SetView(CameraView view);
    void VignettingSet(bool value);
    void SetLocation(Vector3 position, Quaternion rotation);
    void SetFov(float value);
    void SetBlurredCorners(bool value);
    void FadeIn(float time = 0.5f);
    void FadeOut(float time = 0.5f);

    Transform MyTransform { get; }
    Transform ScreenSpaceContainer { get; }
    float Fov { get; }
    float StandardFov { get; }
    float Aspect { get; }

    Vector2 WorldToScreenPoint(Vector3 position);
}

class CameraController : ICameraVignettingAdj, ICameraController
{
    CameraView _view;
    UnityEngine.Camera _camera;

    public CameraController() { }

    public Transform MyTransform
    {
        get { return _view.transform; }
    }
    public Transform ScreenSpaceContainer
    {
        get { return _view.ScreenSpaceContainer; }
    }
    public float Fov
    {
        get { return _camera.fieldOfView; }
    }
    public float StandardFov { get; private set; }
    public float Aspect
    {
        get { return _camera.aspect; }
    }


    public void SetView(CameraView view)
    {
        _view = view;
        _camera = _view.GetComponent<UnityEngine.Camera>();
        // The field of view at binding time is kept as the baseline, and later SetFov calls leave
        // it unchanged. Menu mode returns to this value when it exits.
        StandardFov = _camera.fieldOfView;
    }
    public void VignettingSet(bool value)
    {
        // The null check makes vignette requests sent before SetView do nothing.
        if (_view != null)
            _view.VignettingSet(value);
    }
    public void FadeIn(float time = 0.5f)
    {
        SwordyCanvas.Instance.FullScreenFade.FadeInFromBlack(time);
    }
    public void FadeOut(float time = 0.5f)
    {
        SwordyCanvas.Instance.FullScreenFade.FadeOutToBlack(time);
    }
    public void SetLocation(Vector3 position, Quaternion rotation)
    {
        MyTransform.position = position;
        MyTransform.rotation = rotation;
    }
    public void SetFov(float value)
    {
        _camera.fieldOfView = value;
    }
    public void SetBlurredCorners(bool value)
    {
        // The effect component is looked up on every call, so it must be on the camera's object.
        // Blur is 0.5 when on and 0 when off.
        if (value)
        {
            _camera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blur = 0.5f;
        }
        else
        {
            _camera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blur = 0;
        }
    }
    public Vector2 WorldToScreenPoint(Vector3 position)
    {
        // The implicit conversion to Vector2 drops the depth (z) of the screen point.
        return _camera.WorldToScreenPoint(position); 
    }
}
