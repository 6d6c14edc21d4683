/*
 * Holds a spawn platform's scene references and routes its effects: glow colour tweens, glow
 * alpha, and the aura's fly-in. In last-man-standing the fly-in aims at the inner light matching
 * the player's value; otherwise it aims at the platform's own position. The collider is disabled
 * on wake.
 */
using UnityEngine;

public class SpawnPlatformView : MonoBehaviour, ISpawnPlatformView
{
    public Transform SpawnPoint;
    public Collider Collider;
    public GameObject Glow;
    public ParticleSystem GlowParticles;
    
    public SpawnPlatformPointLights Lights;

    private Renderer glowRenderer;

    private SpawnPlatformAura _aura;
    private Transform _myTransform;

    private void Awake()
    {
        _myTransform = GetComponent<Transform>();
        _aura = GetComponent<SpawnPlatformAura>();

        Collider.enabled = false;
    }

    public void Start()
    {
        // The glow renderer is cached in Start, so UpdateGlowAlpha needs Start to have run first.
        glowRenderer = Glow.GetComponent<Renderer>();
    }

    public void UpdateGlowAlpha(float newValue)
    {
        glowRenderer.material.SetFloat("_Alpha", newValue);
    }

    public void ChangeGlowColor(Color value)
    {
        // iTween blends the glow object's colour to the target over 0.25 seconds with a quadratic
        // ease in and out.
        iTween.ColorTo(Glow, iTween.Hash(
            "color", value,
            "time", 0.25f,
            "easetype", "easeInOutQuad"
            ));
    }

	public void HandleSoulFlyIn(Transform soul, LightsSection section, Color color, int valueCount)
    {
        if (valueCount > 0)
        {
            // Converts a count that starts at 1 into a light index that starts at 0: 3 lives aims
            // at light 2, and 0 stays 0.
            valueCount -= 1;
        }

        if(Locator.GameState.DeathmatchType == DeathmatchType.LastManStanding)
        {
            _aura.PhaseOne(soul, Lights.LightPosition(LightsSection.Inner, valueCount), color);
        }
        else
        {
            _aura.PhaseOne(soul, _myTransform.position, color);
        }
	}

    public void Clear()
    {
        // GetComponent may have found no aura, so this skips clearing in that case.
        if (_aura != null)
        {
            _aura.Clear();
        }
    }

    public Vector3 GetNodePosition(int value)
    {
        return Lights.LightPosition(LightsSection.Inner, value);
    }
}
