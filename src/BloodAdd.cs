/*
 * Every frame casts a ray up to 100 units along this object's forward axis against the layers in
 * mask, and paints a size-1 decal with f1 and color wherever it hits.
 */
using UnityEngine;
public class BloodAdd : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
    public Texture2D f1;
    public LayerMask mask;
    void Update()
    {
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(this.transform.position, this.transform.forward, out hit, 100f, mask.value))
        {
            iRobi.UVPaint.Create(hit.collider.gameObject, hit.point, this.transform.rotation, f1, iRobi.UVPaint.DecalColor(color), iRobi.UVPaint.DecalSize(1));
        }
    }
}
