/*
 * Image effect that draws each rendered frame through a material built from m_shader. It sweeps
 * the material's "value" property from -1.5 up to 1.5 over six seconds, then starts again. The
 * material is created in Start and destroyed in OnDestroy.
 */
using UnityEngine;
public class CameraShaderTest : MonoBehaviour
{
    public Shader m_shader;
    private Material cameraShaderMaterial;
    private float value = -1.5f;
    void Start()
    {
        cameraShaderMaterial = new Material(m_shader);
        cameraShaderMaterial.SetInt("fadeToBackgroundColour", 0);
    }
    void Update()
    {
        value += Time.deltaTime * 0.5f;
        if (value >= 1.5f)
        {
            value = -1.5f;
            cameraShaderMaterial.shader = m_shader;
        }

        if (cameraShaderMaterial.HasProperty("value"))
        {
            cameraShaderMaterial.SetFloat("value",value);
        }
    }

    void OnDestroy()
    {
        Destroy(cameraShaderMaterial);
    }

    void OnRenderImage(RenderTexture sourceRenderTexture, RenderTexture destinationRenderTexture)
    {
        // Repeat wrapping is set on the source before the blit, so shader samples outside 0 to 1
        // tile the image.
        sourceRenderTexture.wrapMode = TextureWrapMode.Repeat;
        Graphics.Blit(sourceRenderTexture, destinationRenderTexture, cameraShaderMaterial);
    }
}
