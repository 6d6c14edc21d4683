/*
 * Camera image effect that either runs the rendered frame through a shader with horizontal and
 * vertical pixel counts or copies it through unchanged. Start turns the component off when image
 * effects or the shader are unsupported. The material is created lazily from curShader on first
 * use and destroyed in OnDisable, so the getter builds a fresh one after the component is enabled
 * again.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PixelRender : MonoBehaviour
{
    public Shader curShader;
    public bool pixelate = true;
    public float pixelCountU = 2;
    public float pixelCountV = 2;

    private Material curMaterial;

    Material material
    {
        get
        {
            if (curMaterial == null)
            {
                curMaterial = new Material(curShader);
                // HideAndDontSave keeps the material out of the hierarchy and out of saved scenes,
                // so only the explicit DestroyImmediate in OnDisable frees it.
                curMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return curMaterial;
        }
    }

    void Start()
    {
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }

        if (!curShader || !curShader.isSupported)
        {
            enabled = false;
        }
    }

    void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
    {
        if (curShader != null && pixelate == true)
        {
            // The counts are pushed on every frame, so edits made in the inspector take effect
            // immediately.
            material.SetFloat("_PixelCountU", pixelCountU);
            material.SetFloat("_PixelCountV", pixelCountV);

            sourceTexture.filterMode = FilterMode.Trilinear;
            Graphics.Blit(sourceTexture, destTexture, material);
        }
        else
        {
            Graphics.Blit(sourceTexture, destTexture);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDisable()
    {
        if (curMaterial)
        {
            DestroyImmediate(curMaterial);
        }
    }
}
