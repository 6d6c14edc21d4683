/*
 * Plays the spawn beam effect as three chained coroutine phases. First, a beam created at a given
 * location grows in height as a tracked soul closes on the platform's spawn point. Then it
 * collapses in height while widening, and finally it narrows and is destroyed. Each phase starts
 * the next when it finishes, and Clear stops the stored phases and destroys the beam. Beam size
 * comes from normalised height and width, which SetBeam maps into fixed ranges.
 */
using System.Collections;
using UnityEngine;

public class SpawnPlatformAura : MonoBehaviour
{
    /// <summary>
    /// SetBeam maps normalised 0–1 values into these ranges, so zero still leaves a thin 0.2 by 0.4
    /// beam.
    /// </summary>
    private const float HeightMin = 0.2f;
    private const float HeightMax = 20f;
    private const float WidthMin = 0.4f;
    private const float WidthMax = 2f;

    public GameObject Beam;
    private GameObject _beam;

    private Task _phaseOne;
    private Task _phaseTwo;
    private Task _phaseThree;
    private readonly Easing _easing = new Easing();

    private SpawnPlatformView _view;

    private void Awake()
    {
        // The spawn point used for distance tracking comes from the view on the same object.
        _view = GetComponent<SpawnPlatformView>();
    }

    public void PhaseOne(Transform soul, Vector3 location, Color color)
    {
        var offset = new Vector3(0f, 0.1f, 0f);
        // Each call makes a new beam 0.1 units above the location and parents it to this platform;
        // _beam then refers only to the newest one.
        _beam = (GameObject) Instantiate(Beam, location + offset, Quaternion.identity);
        _beam.transform.parent = transform;
        _phaseOne = new Task(PhaseOneRoutine(soul, location), true);
        var mat = _beam.GetComponent<Renderer>().material;
        // Adding the three-argument grey lightens the colour, so (1, 0, 0) becomes (1.5, 0.5,
        // 0.5). That Color has alpha 1, so alpha also rises by 1.
        color += new Color(0.5f, 0.5f, 0.5f);
        mat.SetColor("_Color", color);
    }

    private IEnumerator PhaseOneRoutine(Transform soul, Vector3 location)
    {
        if (soul != null)
        {
            var startDistance = Vector3.Distance(soul.position, _view.SpawnPoint.position);
            var percentage = 1f;
            // The loop ends once the soul is within 1% of its start distance, or when the soul,
            // the view or the spawn point is destroyed; in every case phase two then starts.
            while (percentage > 0.01f && soul != null && _view != null && _view.SpawnPoint != null)
            {
                var curDistance = Vector3.Distance(soul.position, _view.SpawnPoint.position);
                Debug.DrawLine(soul.position, _view.SpawnPoint.position, Color.red);
                // For example, start 10 and now 4 gives percentage 0.4 and height 0.6, which
                // SetBeam maps to 0.6*19.8+0.2 = 12.08 units; width stays at its 0.4 minimum.
                percentage = Mathf.Clamp01(curDistance / startDistance);
                SetBeam(1f - percentage, 0f);
                yield return null;
            }

            _phaseTwo = new Task(PhaseTwoRoutine(), true);
        }
        else
        {
            Debug.LogError("SOUL NULL CANCEL AURA");
        }
    }

    private IEnumerator PhaseTwoRoutine()
    {
        var elapsedTime = 0f;
        const float totalTime = 0.5f;
        while (elapsedTime < totalTime)
        {
            // Height is driven by the reversed progress and width by the forward progress, each
            // through the Easing helper's quartic curve over half a second.
            var height = _easing.EaseOut(1f - elapsedTime / totalTime, EaseType.Quartic);

            var width = _easing.EaseIn(elapsedTime / totalTime, EaseType.Quartic);
            SetBeam(height, width);
            // Time is added after scaling, so the last scale applied comes from a point just
            // before totalTime.
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        _phaseThree = new Task(PhaseThreeRoutine(), true);
    }

    private IEnumerator PhaseThreeRoutine()
    {
        var elapsedTime = 0f;
        const float totalTime = 0.8f;
        while (elapsedTime < totalTime)
        {
            // Height stays at its minimum while width follows the reversed progress over 0.8
            // seconds.
            var width = _easing.EaseIn(1f - elapsedTime / totalTime, EaseType.Quartic);

            SetBeam(0f, width);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Expire runs only when this loop finishes, so a stopped task never reaches it; that is
        // why Clear calls Expire itself.
        Expire();
    }

    private void SetBeam(float height, float width)
    {
        // Maps 0..1 to min..max with no clamping: height 0.5 gives 0.5*19.8+0.2 = 10.1, and width
        // 0.5 gives 0.5*1.6+0.4 = 1.2.
        var h = height * (HeightMax - HeightMin) + HeightMin;
        var w = width * (WidthMax - WidthMin) + WidthMin;
        var scale = new Vector3(w, h, w);

        // Skips scaling when there is no beam or it has been destroyed, since Unity's null
        // comparison is true for destroyed objects.
        if (_beam != null)
        {
            _beam.transform.localScale = scale;
        }
    }

    private void Expire()
    {
        SetBeam(0f, 0f);
        Destroy(_beam);
    }

    public void Clear()
    {
        // Each stored phase is stopped before the beam goes, so none of them keeps scaling it.
        if (_phaseOne != null)
        {
            _phaseOne.Stop();
        }

        if (_phaseTwo != null)
        {
            _phaseTwo.Stop();
        }

        if (_phaseThree != null)
        {
            _phaseThree.Stop();
        }

        Expire();
    }
}
