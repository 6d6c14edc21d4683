/*
 * Shows a character's damage feedback: a short flash to the hurt colour, blood splatter, drips,
 * splashes, impact particles and optional floating debug numbers. As health falls, the colour that
 * flashes return to also moves toward the hurt colour. Setup must run first, because every Show
 * method and HandleHealthChange use the drips it fetches. SetVisualOption must run before any
 * flash, because the flash reads _model. Each new flash stops the previous one, and HandleDeath
 * stops both tasks so a pending restore cannot overwrite the final colour.
 */
using Assets.Components.Effects.Blood;
using UnityEngine;

public class CharacterDamageVisual : MonoBehaviour
{
    /// <summary>
    /// Health fraction below which the base colour starts blending toward the hurt colour.
    /// </summary>
    private const float StartPerc = 0.6f;
    private const float Start = 2f;
    private const float End = 0.1f;

    /// <summary>
    /// Ratio of Damage to the configured MaxDamage above which a splatter is spawned.
    /// </summary>
    private const float SplatterThreshold = 0.1f;

    public ParticleSystem Impact;

    public Renderer CharacterRenderer;
    public TextMesh DamageText;

    private Task _pulseDelayTask;
    private Task _damageAnimTask;

    /// <summary>
    /// Created on the first impact and then moved and reused for every later hit.
    /// </summary>
    private ParticleSystem _impact;
    private ICharacterModel _model;

    private IBloodDrips _bloodDrips;

    /// <summary>
    /// The colour each flash returns to; SetColor lowers it as health drops.
    /// </summary>
    private Color _currentBasecolor = Color.grey;
    private bool _alive = true;

    public void Setup(GameObject characterGameObject, Rigidbody characterRigidbody)
    {
        _bloodDrips = Locator.Blood.Drips.Get(characterGameObject, characterRigidbody);
    }

    public void SetVisualOption(ICharacterModel model)
    {
        _model = model;
        _currentBasecolor = _model.BaseColor;

        _bloodDrips.SetColor(model.VisualOption.Color);
    }

    /// <summary>
    /// Hits with neither Damage nor Slide above zero show nothing.
    /// </summary>
    public void ShowDamage(IDamageInfo info, Color color)
    {
        if (info.Damage > 0 || info.Slide > 0)
        {
            Vector3 velocity = info.Collision.relativeVelocity;

            FlashRed();

            if (Locator.Settings.ShowDamageDebug)
            {
                ShowDebugText((info.Damage * 10f).ToString("F0"), color, velocity * 5);
                ShowDebugText((info.Impact * 10f).ToString("F0"), Color.black, velocity * 20);
            }

            // Example: Damage 30 and MaxDamage 100 give 0.3, which passes the threshold. The
            // splatter is then placed 0.6 units from the character, opposite the downward-biased
            // force direction.
            float splatterStrength = info.Damage / Locator.Settings.MaxDamage;
            if (splatterStrength > SplatterThreshold)
            {
                Vector3 forceAmount = -velocity + (Vector3.down * 30f);
                Vector3 splatterPos = transform.position - ((forceAmount.normalized * splatterStrength) * 2f);
                Locator.Blood.Splatter.Get(color, splatterPos, Quaternion.LookRotation(forceAmount));
            }

            // The splatter above already used the untinted colour; only the splash below gets the
            // tint.
            color = TintColor(color);
            // Example: Damage 30 gives 6 drips with spread 9, and a splash of 9 particles at speed
            // 3.2.
            int emitCount = (int) (info.Damage * 0.2f);
            Vector3 contactPoint = info.Contact.point;

            float dripSpread = info.Damage * 0.3f;
            _bloodDrips.Bleed(contactPoint, -velocity, dripSpread, emitCount);
            Locator.Blood.Splash.ShowSplash(color, contactPoint, (info.Damage * 0.1f) + 0.2f, emitCount + 3);

            ShowImpact(info, velocity, (info.Impact * 0.1f) + 0.2f, emitCount + 3);
        }
    }

    /// <summary>
    /// Flashes on every call with no threshold. Velocity is negated here, so the drips go the same
    /// way as in ShowDamage. Example: Slide 10 gives 2 drips with spread 30 and 5 splash particles
    /// at speed 5.2.
    /// </summary>
    public void ShowSlide(IDamageInfo info, Color color)
    {
        FlashRed();

        Vector3 velocity = -info.Collision.relativeVelocity;

        if (Locator.Settings.ShowDamageDebug)
        {
            ShowDebugText(info.Slide.ToString("F0"), Color.grey, velocity * 5);
        }

        color = TintColor(color);

        int emitCount = (int)(info.Slide * 0.2f);
        Vector3 contactPoint = info.Contact.point;

        float dripSpread = info.Slide * 3f;
        _bloodDrips.Bleed(contactPoint, velocity, dripSpread, emitCount);

        Locator.Blood.Splash.ShowSplash(color, contactPoint, (info.Slide * 0.5f) + 0.2f, emitCount + 3);
    }

    /// <summary>
    /// Particle counts come from the slide's accumulated total, while spread and splash speed come
    /// from the latest step only. Example: total 50 gives 10 drips and 13 splash particles.
    /// </summary>
    public void ShowSlideEnd(ISlideController slide, Color color)
    {
        IDamageInfo info = slide.LatestDamageInfo;
        Vector3 velocity = -info.Collision.relativeVelocity;
        float total = slide.GetTotal();

        FlashRed();

        if (Locator.Settings.ShowDamageDebug)
        {
            ShowDebugText(total.ToString("F0"), Color.white, velocity * 5);
        }

        color = TintColor(color);

        int emitCount = (int)(total * 0.2f);
        Vector3 contactPoint = info.Contact.point;

        float dripSpread = info.Slide * 3f;
        _bloodDrips.Bleed(contactPoint, velocity, dripSpread, emitCount);

        Locator.Blood.Splash.ShowSplash(color, contactPoint, (info.Slide * 0.5f) + 0.2f, emitCount + 3);
    }

    /// <summary>
    /// Bleeds at the cleave's own position and velocity rather than at a collision contact.
    /// Example: Slide 2.4 gives (int)5.8, which is 5 drips.
    /// </summary>
    public void ShowCleave(CleaveController cleave, Color color)
    {
        FlashRed();

        float damage = cleave.LatestDamageInfo.Slide;    //Amount of damage is actual how far you've moved, not the result of a velocity collision

        Vector3 position = cleave.LatestPosition;
        Vector3 velocity = cleave.LatestVelocity;

        if (Locator.Settings.ShowDamageDebug)
        {
            float showDamage = damage * 10f;
            ShowDebugText(showDamage.ToString("F0"), Color.grey, velocity * 5);
        }

        int emitCount = (int)(1f + (damage * 2f));
        float dripSpread = damage * 2f;
        _bloodDrips.Bleed(position, velocity, dripSpread, emitCount);
    }

    public void ShowCleaveEnd(CleaveController cleave, Color color)
    {
    }

    /// <summary>
    /// The drips always get the new fraction, but the colour only shifts while the character is
    /// alive and below StartPerc.
    /// </summary>
    public void HandleHealthChange(float perc)
    {
        _bloodDrips.HandleHealthChange(perc);

        if (_alive && perc < StartPerc)
        {
            SetColor(perc);
        }
    }

    /// <summary>
    /// Clearing _alive blocks later colour shifts. Stopping both tasks keeps a pending flash from
    /// restoring _currentBasecolor after BaseColor is set here.
    /// </summary>
    public void HandleDeath()
    {
        _alive = false;

        if (_pulseDelayTask != null)
        {
            _pulseDelayTask.Stop();
        }

        if (_damageAnimTask != null)
        {
            _damageAnimTask.Stop();
        }

        CharacterRenderer.material.color = _model.BaseColor;

        _bloodDrips.RemoveImmediately();

        if (_impact != null)
        {
            ParticleExpire expire = _impact.GetComponent<ParticleExpire>();
            if (expire != null)
            {
                // Enables the ParticleExpire component, if present, on the reused impact system.
                expire.enabled = true;
            }
        }
    }

    private void ShowImpact(IDamageInfo info, Vector3 velocity, float speed, int amount)
    {
        if (_impact == null)
        {
            _impact = (ParticleSystem)Instantiate(Impact, info.Contact.point, Quaternion.identity);
        }

        _impact.transform.position = info.Contact.point;
        // Points the system against the relative velocity, so particles fly back from the hit.
        _impact.transform.LookAt(_impact.transform.position - velocity);
        _impact.startSpeed = speed;
        _impact.Emit(amount);
    }

    private void FlashRed()
    {
        if (_damageAnimTask != null)
        {
            _damageAnimTask.Stop();
        }
        // Stopping the old task first means overlapping hits restart the 0.2 s flash instead of
        // stacking.
        _damageAnimTask = new Task(ShowDamageAnim());
    }

    private void ShowDebugText(string damageString, Color color, Vector3 velocity)
    {
        Vector3 offset = new Vector3(0, 5, 0);

        // Spawns 5 units above the character facing straight down. The velocity argument is used
        // only as the push force on the text.
        TextMesh instance = (TextMesh)Instantiate(DamageText, transform.position + offset, Quaternion.LookRotation(Vector3.up * -100f));
        instance.text = damageString;
        instance.color = color;

        instance.GetComponent<Rigidbody>().AddForce(velocity);
    }

    /// <summary>
    /// Scales RGB by 0.7 and sets alpha to 0.5; for example, (1, 0, 0, 1) becomes (0.7, 0, 0, 0.5).
    /// </summary>
    private static Color TintColor(Color color)
    {
        Vector4 tint = new Vector4(0.7f, 0.7f, 0.7f, 0.5f);
        color = color * tint;
        color.a = 0.5f;
        return color;
    }

    private System.Collections.IEnumerator ShowDamageAnim()
    {
        if (CharacterRenderer != null)
        {
            CharacterRenderer.material.color = _model.HurtColor;
        }

        yield return new WaitForSeconds(0.2f);

        if (CharacterRenderer != null)
        {
            // Reads _currentBasecolor when the flash ends, so a health change during the flash is
            // kept.
            CharacterRenderer.material.color = _currentBasecolor;
        }
    }

    private void SetColor(float perc)
    {
        // Scale is 1 at the threshold and 0 at zero health. For example, perc 0.3 gives 0.5, a
        // colour halfway between hurt and base.
        float scale = perc / StartPerc;

        _currentBasecolor = Color.Lerp(_model.HurtColor, _model.BaseColor, scale);

        CharacterRenderer.material.color = _currentBasecolor;
    }
}
