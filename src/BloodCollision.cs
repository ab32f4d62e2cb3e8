/*
 * Launches a blood drop toward the player with an upward kick. The drop lives at most two seconds.
 * If it touches a "BloodC"-tagged trigger first, it sets the player's bBloodF, paints a randomly
 * sized decal at its own position and removes itself.
 */
using System;
using UnityEngine;
public class BloodCollision : MonoBehaviour
{
    private Transform trans;
    public Color color = new Color(1, 1, 1, 1);
    public Texture2D f1;
    private float count;
    void Start()
    {
        trans = this.transform;

        // The offset is normalized before scaling, so the push toward the player is 2 units per
        // second at any distance, plus 3 along this object's own up axis.
        Vector3 ray = (VariableMgr.PlayerScript.transform.position - this.transform.position);
        ray.Normalize();
        Rigidbody rigidbody = this.GetComponent<Rigidbody>();
        rigidbody.velocity = ray * 2;
        rigidbody.velocity += this.transform.up * 3;
    }

    void Update()
    {
        count += Time.deltaTime;
        if (count > 2f)
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("BloodC") == true)
        {
            VariableMgr.PlayerScript.bBloodF = true;
            // Reversing forward before trans.rotation is read turns the decal to face opposite the
            // drop's heading.
            trans.forward = -trans.forward;
            iRobi.UVPaint.Normalized_DeepAlpha(1);
            iRobi.UVPaint.Create(other.gameObject, this.transform.position, trans.rotation, f1,
                iRobi.UVPaint.DecalColor(color), iRobi.UVPaint.DecalSize(UnityEngine.Random.Range(0.3f, 0.6f)));
            GameObject.Destroy(this.gameObject);
        }
    }
}
