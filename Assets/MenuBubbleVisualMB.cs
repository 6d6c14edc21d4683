/*
 * Animates a menu bubble that marks one controller input by swapping its parts to a pulsing
 * emissive white material and back to black. Awake makes private copies of both materials, enables
 * emission, caches the part renderers and icosahedron materials, and collapses everything to zero
 * scale. ShowInstruction and HideInstruction tween a 0-to-1 show value through iTween into
 * UpdateShow, which scales the icosahedra and controller along curves. _shownInput decides whether
 * a show or hide call is allowed, and _curShowValue lets each tween start from the current size.
 * Update spins the icosahedra and pulses the white material's emission every frame.
 */
using UnityEngine;
using Extensions;

public class MenuBubbleVisualMB : MonoBehaviour, IMenuBubbleVisual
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

    public Material ControllerBlack;
    Material _controllerBlack;
    public Material ControllerWhite;
    Material _controllerWhite;
    public float MaxEmission = 2f;
    public float MinEmission;
    public float PulseFrequency = 1f;

    Material _bright;
    Material _glassy;
    
    TutorialInputType _shownInput;

    float _curShowValue;


    public void Awake()
    {
        // The copies keep the per-frame emission changes from altering the shared material assets.
        _controllerWhite = new Material( ControllerWhite );
        _controllerBlack = new Material( ControllerBlack );

        // The scale settings become uniform vectors only here, so edits after Awake have no
        // effect.
        _outerIcosaScale3 = new Vector3( OuterIcosaScale, OuterIcosaScale, OuterIcosaScale );
        _innerIcosaScale3 = new Vector3( InnerIcosaScale, InnerIcosaScale, InnerIcosaScale );
        _controllerScale3 = new Vector3( ControllerScale, ControllerScale, ControllerScale );

        OuterIcosa.transform.localScale = Vector3.zero;
        InnerIcosa.transform.localScale = Vector3.zero;
        Controller.transform.localScale = Vector3.zero;

        // In Unity's Standard shader, the _EMISSION keyword turns on emission, without which the
        // _EmissionColor written in Update would not show.
        _controllerWhite.EnableKeyword( "_EMISSION" );
        _controllerBlack.EnableKeyword( "_EMISSION" );
        // The renderers are cached so ShowButton and HideButton can swap materials without looking
        // them up.
        _leftStick = LeftStick.GetComponent<Renderer>();
        _rightStick = RightStick.GetComponent<Renderer>();
        _leftBumper = LeftBumper.GetComponent<Renderer>();
        _rightBumper = RightBumper.GetComponent<Renderer>();
        _rightTrigger = RightTrigger.GetComponent<Renderer>();
        _leftTrigger = LeftTrigger.GetComponent<Renderer>();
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
            // Starting from _curShowValue keeps the size continuous when a show follows a partial
            // hide.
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
        _shownInput = button;
        if( button == TutorialInputType.LeftStick )
        {
            // Every highlighted part shares one white material instance, so they all pulse
            // together.
            _leftStick.material = _controllerWhite;
            
        }
        else if( button == TutorialInputType.RightStick )
        {
            _rightStick.material = _controllerWhite;
        }
        else if( button == TutorialInputType.Trigger )
        {
            // Trigger and Bumper light both the left and right parts.
            _leftTrigger.material = _controllerWhite;
            _rightTrigger.material = _controllerWhite;
        }
        else if( button == TutorialInputType.Bumper )
        {
            _leftBumper.material = _controllerWhite;
            _rightBumper.material = _controllerWhite;
        }
    }


    void HideButton()
    {
        if( _shownInput == TutorialInputType.LeftStick )
        {
            // This restores the black copy, which has emission enabled but is never pulsed.
            _leftStick.material = _controllerBlack;
        }
        else if( _shownInput == TutorialInputType.RightStick )
        {
            _rightStick.material = _controllerBlack;
        }
        else if( _shownInput == TutorialInputType.Trigger )
        {
            _leftTrigger.material = _controllerBlack;
            _rightTrigger.material = _controllerBlack;
        }
        else if( _shownInput == TutorialInputType.Bumper )
        {
            _leftBumper.material = _controllerBlack;
            _rightBumper.material = _controllerBlack;
        }
        // Clearing the input is what lets the next ShowInstruction through.
        _shownInput = TutorialInputType.None;
    }

    void UpdateShow( float value )
    {
        _curShowValue = value;
        // value runs from 0 to 1, and each curve turns it into a scale factor. For example, if
        // ControllerAnim gives 0.5, the controller scale is 0.5 × 0.3 = 0.15 per axis.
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
        // The sine wave is mapped from the range -1 to 1 onto 0 to 1, with a period of 2π /
        // PulseFrequency seconds. For example, with sine at 0, MaxEmission 2 and MinEmission 0,
        // the emission is 0.5 × 2 + 0 = 1.
        float normEmission = ( Mathf.Sin( Time.fixedTime * PulseFrequency ) + 1 ) * 0.5f;
        float emissionRange = MaxEmission - MinEmission;
        float emissionValue = normEmission * emissionRange + MinEmission;
        _controllerWhite.SetColor( "_EmissionColor", Color.white * emissionValue );
    }
}
