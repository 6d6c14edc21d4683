/*
 * Keeps one or two spotlights aimed along the sun's direction at ParentObject, so their caustic
 * shadow follows it, in the editor too. If Raycast is on and environment geometry lies within 20
 * units toward the light, the first spotlight is switched off instead. Until Light is set, the
 * weather controller's sun is used.
 */
using UnityEngine;

/// <summary>
/// Bumps the caustic shadow slightly up the world space Y to help make sure shadows don't "cut" thru ground plane. 
/// </summary>
[ExecuteInEditMode]
public class CausticShadow : MonoBehaviour
{
    public Transform ParentObject;
    public Transform CausticSpotLight;
    public Transform CausticSpotLight2;
    public Transform Light;

    public float Offset;
    public float DualCausticOffset;
    public bool Raycast;

    void Update()
    {
        if (Light)
        {
            if (!Raycast || !Physics.Raycast(ParentObject.position, -Light.forward, 20, GameConfig.EnvironmentLayerMask))
            {
                this.SetLight(CausticSpotLight, DualCausticOffset);
                if (CausticSpotLight2)
                {
                    this.SetLight(CausticSpotLight2, -DualCausticOffset);
                }
            }
            else
            {
                this.CausticSpotLight.gameObject.SetActive(false);
            }
        }
        else if (WeatherController.Instance != null)
        {
            Light = WeatherController.Instance.Sun.Transform;
        }
    }

    void SetLight(Transform light, float offset)
    {
        light.gameObject.SetActive(true);
        light.position = this.ParentObject.position + this.ParentObject.up * offset;
        light.LookAt(light.position + Light.forward, this.ParentObject.forward);
        // The light is backed off Offset units toward the sun. For example, DualCausticOffset 0.2
        // and Offset 1 places the two lights 0.2 above and below the parent along its up axis,
        // each 1 unit back from there.
        light.position += light.forward * -Offset;
    }
}
