using System.Collections;
using UnityEngine;

/// <summary>
/// Test harness: left click animates the camera in a coroutine, right click in LateUpdate, middle
/// click in FixedUpdate.
/// </summary>
public class CameraTargetLerpAnimateController : MonoBehaviour
{
    //center points for the animation, variables to start and end camera animation at
    public Camera MyCamera;       //camera variable to change position and look at target every frame

    public Transform PositionStart;   //start this far back
    public Transform PositionEnd;     //end this far back
    public Transform LookTarget;      //camera looks at every update

    public AnimationCurve LinearCurve;      //un-altered lerp 0-1 over whatever time you set
    public AnimationCurve EaseOutCurve;     //fast lerp then slow down at end
    public AnimationCurve EaseInCurve;      //slow lerp then speed up at end
    private Task _moveTask;
    private float _timer;

    public float AnimationTime = 10;    //how long to animate to distance between target and look at

    //bools for functions
    private bool _doLateUpdateAnimation = false;
    private bool _doFixedUpdateAnimation = false;


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("Coroutine with yield return null");
            // Every click stops any earlier animation and restarts from the start position.
            ResetTimers();
            _moveTask = new Task(MoveCamera(), true);
        }
        else if (Input.GetMouseButtonDown(1))
        {
            Debug.Log("LateUpdate");
            ResetTimers();
            _doLateUpdateAnimation = true;
        }
        else if (Input.GetMouseButtonDown(2))
        {
            Debug.Log("FixedUpdate");
            ResetTimers();
            _doFixedUpdateAnimation = true;
        }
    }

    /// <summary>
    /// This loop and the FixedUpdate one never stop on their own; once _timer passes AnimationTime
    /// the curve is evaluated beyond 1.
    /// </summary>
    private void LateUpdate()
    {
        if (_doLateUpdateAnimation)
        {
            DoCameraUpdate();
            _timer += Time.deltaTime;
        }
    }

    private void FixedUpdate()
    {
        if (_doFixedUpdateAnimation)
        {
            DoCameraUpdate();
            // Steps with fixedDeltaTime so time matches the physics tick.
            _timer += Time.fixedDeltaTime;
        }
    }

    IEnumerator MoveCamera()
    {
        while (_timer <= AnimationTime)
        {
            DoCameraUpdate();
            _timer += Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// Only EaseOutCurve is used; the linear and ease-in curves are never read.
    /// </summary>
    void DoCameraUpdate()
    {
        MyCamera.transform.LookAt(LookTarget.transform);
        // With AnimationTime 10, _timer 5 samples the curve at 0.5.
        MyCamera.transform.position = Vector3.Lerp(PositionStart.position, PositionEnd.position, (EaseOutCurve.Evaluate(_timer / AnimationTime)));
    }

    void ResetTimers()
    {
        if (_moveTask != null)
        { 
            _moveTask.Stop();
            _moveTask = null;
        }
        _doLateUpdateAnimation = false;
        _doFixedUpdateAnimation = false;
        _timer = 0f;
    }
}
