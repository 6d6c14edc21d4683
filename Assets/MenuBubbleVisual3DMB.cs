/*
 * Animates a menu bubble that shows one controller input at a time. Awake collapses both
 * icosahedra and the controller to zero scale and caches the icosahedron materials, so it must run
 * before SetColor. ShowInstruction activates the object for one input and tweens a show value
 * toward 1 through iTween. iTween calls UpdateShow by name, and UpdateShow scales the three
 * objects along their curves. HideInstruction reverses this toward 0. _shownInput decides whether
 * a show or hide call is allowed, and _curShowValue lets each tween start from the current size.
 */
using Extensions;
using UnityEngine;

public class MenuBubbleVisual3DMB : MonoBehaviour, IMenuBubbleVisual
{
    public GameObject OuterIcosa;
    public GameObject InnerIcosa;
    public ParticleSystem Particles;
    Vector3 _outerIcosaScale3;
    Vector3 _innerIcosaScale3;

    public float OuterIcosaScale = 1.7f;
    public AnimationCurve OuterIcosaAnim;
    public float InnerIcosaScale = 1.6f;
    public AnimationCurve InnerIcosaAnim;
    public float IcosaSpin = 1f;

    public GameObject Controller;
    public AnimationCurve ControllerAnim;
    Vector3 _controllerScale3;
    public float ControllerScale = 0.3f;

    public GameObject LeftTrigger;
    public GameObject RightTrigger;
    public GameObject LeftBumper;
    public GameObject RightBumper;
    public GameObject LeftStick;
    public GameObject RightStick;

    Renderer _leftTrigger;
    Renderer _rightTrigger;
    Renderer _leftBumper;
    Renderer _rightBumper;
    Renderer _leftStick;
    Renderer _rightStick;

    Material _bright;
    Material _glassy;
    
    TutorialInputType _shownInput;

    float _curShowValue;

    public void Awake()
    {
        // The scale settings become uniform vectors only here, so changing OuterIcosaScale,
        // InnerIcosaScale or ControllerScale after Awake has no effect.
        _outerIcosaScale3 = new Vector3( OuterIcosaScale, OuterIcosaScale, OuterIcosaScale );
        _innerIcosaScale3 = new Vector3( InnerIcosaScale, InnerIcosaScale, InnerIcosaScale );
        _controllerScale3 = new Vector3( ControllerScale, ControllerScale, ControllerScale );

        OuterIcosa.transform.localScale = Vector3.zero;
        InnerIcosa.transform.localScale = Vector3.zero;
        Controller.transform.localScale = Vector3.zero;

        // Each .material read creates a per-renderer copy, so SetColor tints only this bubble.
        _bright = OuterIcosa.GetComponent<Renderer>().material;
        _glassy = InnerIcosa.GetComponent<Renderer>().material;
        Particles.Stop();
    }

    public void SetColor( Color color )
    {
        // The emission is boosted 1.5 times, alpha included. For example, (0.4, 0.2, 0.1, 1)
        // becomes (0.6, 0.3, 0.15, 1.5).
        _bright.SetColor( "_EmissionColor", color * 1.5f );
        _glassy.SetColor( "_Color", color );
        _glassy.SetColor( "_SpecColor", color );
    }

    public void ShowInstruction( TutorialInputType button, float time )
    {
        // Calls made while an input is already shown are ignored, so showing a different input
        // requires HideInstruction first.
        if(_shownInput == TutorialInputType.None )
        {
            ShowButton( button );
            // Starting from _curShowValue instead of 0 keeps the size continuous when a show
            // follows a partial hide.
            iTween.ValueTo( gameObject, iTween.Hash( "from", _curShowValue, 
                "to", 1,
                "time", time,
                "onupdate", "UpdateShow" ) );
            Particles.Play();
        }
    }
 
    public void HideInstruction( float time )
    {
        // Nothing is shown, so there is nothing to hide and no shrink tween is started.
        if( _shownInput == TutorialInputType.None )
        {
            return;
        }
        HideButton();
        iTween.ValueTo( gameObject, iTween.Hash( "from", _curShowValue,
            "to", 0,
            "time", time,
            "onupdate", "UpdateShow" ) );
		Particles.Stop();
    }

    public void SetLightingAnchor( Transform value )
    {
        InnerIcosa.GetComponent<Renderer>().probeAnchor = value;
    }

    void ShowButton( TutorialInputType button )
    {
        // The input is recorded before the checks, so a value outside these four is still recorded
        // and blocks later shows. Trigger and Bumper activate only the right-side objects.
        _shownInput = button;
        if( button == TutorialInputType.LeftStick )
        {
            LeftStick.SetActive( true );
            
        }
        else if( button == TutorialInputType.RightStick )
        {
            RightStick.SetActive( true );
        }
        else if( button == TutorialInputType.Trigger )
        {
            RightTrigger.SetActive( true );
        }
        else if( button == TutorialInputType.Bumper )
        {
            RightBumper.SetActive( true );
        }
    }


    void HideButton()
    {
        if( _shownInput == TutorialInputType.LeftStick )
        {
            LeftStick.SetActive( false );
        }
        else if( _shownInput == TutorialInputType.RightStick )
        {
            RightStick.SetActive( false );
        }
        else if( _shownInput == TutorialInputType.Trigger )
        {
            RightTrigger.SetActive( false );
        }
        else if( _shownInput == TutorialInputType.Bumper )
        {
            RightBumper.SetActive( false );
        }
        // Clearing the input is what lets the next ShowInstruction through.
        _shownInput = TutorialInputType.None;
    }

    /// <summary>
    /// value runs from 0 to 1, and each curve turns it into a scale factor. For example, if
    /// OuterIcosaAnim gives 0.8 at 0.5, the outer scale is 0.8 × 1.7 = 1.36 per axis.
    /// </summary>
    void UpdateShow( float value )
    {
        _curShowValue = value;
        Vector3 iOuterIcosaScale = OuterIcosaAnim.Evaluate( value ) * _outerIcosaScale3;
        OuterIcosa.transform.localScale = iOuterIcosaScale;
        Vector3 iInnerIcosaScale = InnerIcosaAnim.Evaluate( value ) * _innerIcosaScale3;
        InnerIcosa.transform.localScale = iInnerIcosaScale;
        Vector3 iControllerScale = ControllerAnim.Evaluate( value ) * _controllerScale3;
        Controller.transform.localScale = iControllerScale;
    }

    public void Update()
    {
        // IcosaSpin is in degrees per frame and is not scaled by deltaTime, so the spin speed
        // follows the frame rate.
        OuterIcosa.transform.Rotate( OuterIcosa.transform.right, IcosaSpin );
        InnerIcosa.transform.Rotate( InnerIcosa.transform.right, IcosaSpin );
    }
}
