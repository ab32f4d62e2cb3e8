/*
 * Puts a face texture on one material slot of a SkinnedMeshRenderer and sets the outline width on
 * the other materials. The renderer is fetched on demand in case a call arrives before Awake.
 */
using UnityEngine;

public class NpcFaceTexChange : MonoBehaviour {
	SkinnedMeshRenderer	mesh;
	public	Texture[]	TexList;
	public	int		matno;

	void Awake(){
		mesh = GetComponent<SkinnedMeshRenderer>();
	}

	public void SetFace(int no )
	{
		if ( !mesh ) mesh = GetComponent<SkinnedMeshRenderer>();
		// The texture goes into slot matno, and the outlines then follow EditCanvas.bOutline.
		mesh.materials[matno].mainTexture = TexList[no];

		SetOutLine(EditCanvas.bOutline);
	}


	public void SetOutLine(bool bline)
	{
		if ( !mesh ) mesh = GetComponent<SkinnedMeshRenderer>();

		for ( int i = 0; i < mesh.materials.Length; i++ )
		{
			// Slot matno is skipped. Every other material that has _Outline gets 0.3 when the
			// outline is on and 0 when it is off.
			if ( mesh.materials.Length > 0 && i != matno )
			{
				//マテリアルプロパティ
				Material material = mesh.materials[i];
				if ( material.HasProperty("_Outline") )
				{
					if ( bline )
					{
						material.SetFloat("_Outline", 0.3f);
					}
					else
					{
						material.SetFloat("_Outline", 0.0f);
					}
				}
			}
		}
	}
}
