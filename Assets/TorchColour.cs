using UnityEngine;

/// <summary>
/// Change colour of torch.
/// </summary>

[ExecuteInEditMode]
public class TorchColour : MonoBehaviour,ITorchColour
{
    /// <summary>
    /// Inspector values. Update compares them with the private copies below and applies any change,
    /// in edit mode as well.
    /// </summary>
    public bool Lit;
    public Color Color;
    public ParticleSystem FlameParticle;
    public Light Light;
    public Renderer Embers;
    public Material _newMaterial;

    private bool _lit;
    private float _intensity;
    private Material _oldMaterial;
    private Color _previousColor;


    private void Update()
    {
        // Applying only on a change keeps SetLit from running again every frame.
        if (Lit != this._lit)
        {
            this.SetLit(this.Lit);
            this._lit = this.Lit;
        }




        if (Color != this._previousColor)
        {
            UpdateColor(Color);
        }
    }

    public void SetLit(bool lit)
    {
        if (lit)
        {
            // Lit means 50 particles per second and an intensity of 3. Unlit stops the flame but
            // keeps a faint 0.2 glow on the embers.
            this.FlameParticle.emissionRate = 50;
            this.Light.enabled = lit;
            _intensity = 3f;
            SetEmissive(Color, _intensity);
        }
        else
        {
            this.FlameParticle.emissionRate = 0;
            this.Light.enabled = lit;
            _intensity = 0.2f;
            SetEmissive(Color, _intensity);
        }
    }

    /// <summary>
    /// Sets the colour
    /// </summary>
    public void SetColor(Color value)
    {
        // Applies the colour at once instead of waiting for Update.
        this.Color = value;
        UpdateColor(Color);
    }

    /// <summary>
    /// Updates the fire element colour
    /// </summary>
    private void UpdateColor(Color color)
    {
        _previousColor = Light.color;


        //Update the particle
        this.FlameParticle.startColor = color;
        //Update the light
        this.Light.color = color;
        //Setup the emissive

        SetEmissive(color, _intensity);
    }

    /// <summary>
    /// Emissive
    /// </summary>
    private void SetEmissive(Color color, float intensity)
    {
        //Set new material instance if there is none
        if (this._newMaterial == null)
        {
            // The material is copied once before the first emission change. After that, emission
            // changes hit this torch's copy, not the material other renderers share.
            this._oldMaterial = Embers.sharedMaterial;
            this._newMaterial = new Material(_oldMaterial);
            Embers.sharedMaterial = this._newMaterial;
        }
        // Emission is colour times intensity; for example, a red channel of 1 lit at 3 gives 3.
        // Both emission properties get the same value.
        this.Embers.sharedMaterial.SetColor("_EmissionColor", color * intensity);
        this.Embers.sharedMaterial.SetColor("_EmissionColorUI", color * intensity);



        // Turns on the emission keyword so the shader uses the colour set above.
        this.Embers.sharedMaterial.EnableKeyword("_EMISSION");
    }
}
