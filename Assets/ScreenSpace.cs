/*
 * Aligns objects with the camera's screen. ScreenSpaceCenter keeps its local position at half the
 * pixel size. ScreenSpaceController sits at the camera's lower-left corner at depth Zheight,
 * scales itself to the view width, and gives Container the inverse of the pixel size. It
 * recalculates on start and on resolution changes.
 */
using UniRx;
using UnityEngine;

public class ScreenSpaceCenter : MonoBehaviour
{
	public Camera Camera;

	void Update()
	{
		transform.localPosition = new Vector3(Camera.pixelWidth / 2, Camera.pixelHeight / 2, 0);
	}
}

class ScreenSpaceController : MonoBehaviour
{
	public Camera myCamera;
	public Transform Container;

	public float Zheight = 10f;

	Vector3 _camLowerLeftWorldPoint;
	float _xScale;
	float _yScale;
	Vector3 _containerScale;
	Transform _cachedTransform;
	Vector3 _camLowerLeftLocal;
    Vector3 _camConstraintsLocal;
	
	void Awake()
	{
		_cachedTransform = transform;
	}
	
	void Start()
	{
		Locator.ScreenResolution.WhenResolutionChanged.Subscribe(x => 
		{
			RecalcScreenSize();
		});
		RecalcScreenSize();
	}
	
	void RecalcScreenSize()
	{
        _camConstraintsLocal = new Vector3(myCamera.pixelWidth, myCamera.pixelHeight, Zheight); //upper right position of camera
        _camLowerLeftLocal = new Vector3(0, 0, Zheight);
		_camLowerLeftWorldPoint = myCamera.ScreenToWorldPoint(_camLowerLeftLocal);
		
		_cachedTransform.position = _camLowerLeftWorldPoint;
		
		_xScale = myCamera.ScreenToWorldPoint(_camConstraintsLocal).x - _camLowerLeftWorldPoint.x;
		_yScale = _xScale / myCamera.aspect;
		_cachedTransform.localScale = new Vector3(_xScale, _yScale, 1.0f);

		_containerScale = new Vector3(myCamera.pixelWidth, myCamera.pixelHeight, 1);
		// At 1920 wide, the container x scale is 1/1920, so a child at local x 1920 reaches the
		// right edge. Z uses the x scale.
		Container.localScale = new Vector3(1.0f / _containerScale.x, 1.0f / _containerScale.y, 1.0f / _containerScale.x * _xScale);
	}
}
