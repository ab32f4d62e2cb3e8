/*
 * Sets the face texture on one material slot of this object's SkinnedMeshRenderer and switches the
 * outline on every other slot. Start picks the saved female or male face index by gender. Each
 * SetFace call then applies the outline again from EditCanvas.bOutline.
 */
using UnityEngine;

public class FaceTextureChange : MonoBehaviour
{
    public Texture[] TexList;

    /// <summary>
    /// Slot of the face material; it is skipped by the outline changes.
    /// </summary>
    public int matno;
    public int gender;

    SkinnedMeshRenderer mesh;

    
    private void Awake()
    {
        mesh = GetComponent<SkinnedMeshRenderer>();
    }

    // Use this for initialization
    void Start()
    {
        if (gender == 0)
        {
            SetFace(SaveData.FaceNo_Female);
        }
        else
        {
            SetFace(SaveData.FaceNo_Male);
        }
    }

    /// <summary>
    /// no must be a valid index into TexList. Renderer.materials gives per-renderer instances, so
    /// the change affects this renderer only.
    /// </summary>
    public void SetFace(int no)
    {
        // Looked up here as well, for calls that arrive before Awake has set it.
        if (!mesh)
        {
            mesh = GetComponent<SkinnedMeshRenderer>();
        }

        mesh.materials[matno].mainTexture = TexList[no];

        SetOutLine(EditCanvas.bOutline);
    }

    public void SetOutLine(bool bline)
    {
        if (!mesh)
        {
            mesh = GetComponent<SkinnedMeshRenderer>();
        }
        for (int i = 0; i < mesh.materials.Length; i++)
        {
            if (mesh.materials.Length > 0 && i != matno)
            {
                Material mat = mesh.materials[i];
                // Only materials whose shader has _Outline are changed: 0.3 when on and 0 when
                // off.
                if (mat.HasProperty("_Outline"))
                {
                    if (bline)
                    {
                        mat.SetFloat("_Outline", 0.3f);
                    }
                    else
                    {
                        mat.SetFloat("_Outline", 0f);
                    }
                }
            }
        }
    }
}
