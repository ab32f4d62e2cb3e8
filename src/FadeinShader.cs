/*
 * Runs the camera image through a shader material and counts the material's "value" property down
 * from 1 to 0 over one second. The component then disables itself, which stops both Update and the
 * image pass. ReStart sets the count back to 1, but the component must also be enabled again for
 * the fade to run.
 */
using UnityEngine;

public class FadeinShader : MonoBehaviour
{

    [SerializeField] public Shader m_shader;

    /* Shader */
    private Material cameraShaderMaterial;

    private float count = 1f;


    void Start()
    {
        // The material is built from m_shader at runtime and destroyed in OnDestroy.
        // fadeToBackgroundColour is set to 0 once.
        cameraShaderMaterial = new Material(m_shader);

        cameraShaderMaterial.SetInt("fadeToBackgroundColour", 0);
    }

    void OnDestroy()
    {
        Destroy(cameraShaderMaterial);
    }

    public void ReStart()
    {
        count = 1f;
    }

    // Update is called once per frame
    private void Update()
    {
        /* Brightness * */
        count -= Time.deltaTime;
        // When the count reaches 0 or below it is clamped to 0 and still written below, so the
        // last value the material gets is 0.
        if (count <= 0)
        {
            enabled = false;
            count = 0f;
        }

        if (cameraShaderMaterial.HasProperty("value"))
        {
            cameraShaderMaterial.SetFloat("value", count);
        }

    }

    private void OnRenderImage(RenderTexture sourceRenderTexture, RenderTexture destinationRenderTexture)
    {
        /* Image will not tile */
        sourceRenderTexture.wrapMode = TextureWrapMode.Clamp;

        // Every frame this camera renders passes through the material.
        Graphics.Blit(sourceRenderTexture, destinationRenderTexture, cameraShaderMaterial);

    }
}
