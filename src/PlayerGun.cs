/*
 * Draws an aiming line from StartPos and fires a hit-scan shot. Each Update casts a 500-unit ray
 * along StartPos's forward against layerMask and ends the line at the first hit, or at full length
 * if nothing is hit. While the player is in a car, the line shrinks to 0.1 units. OnAttack reuses
 * the start point cached by the last Update but aims along the player's forward with a 600-unit
 * range, and reports hits on objects tagged Enemy, Sensei or ClubLeader to the player script.
 */
using UnityEngine;

public class PlayerGun : MonoBehaviour {
    public LayerMask layerMask;
    public GameObject StartPos;

    LineRenderer lineRenderer;
    Vector3 pos1;
    Vector3 pos2;
    Ray ray;
    float count;

    // Use this for initialization
    void Start () {
        lineRenderer = this.GetComponent<LineRenderer>();
        lineRenderer.enabled = false;
    }
    void OnEnable() {
        // The line appears 0.1 seconds after the gun is enabled, not at once.
        Invoke("SetDisp", 0.1f);
    }

    void OnDisable()
    {
        lineRenderer.enabled = false;
    }
    void SetDisp() {
        lineRenderer.enabled = true;
    }

    public void OnAttack() {
        ray.origin = pos1;
        ray.direction = VariableMgr.PlayerScript.transform.forward;
        RaycastHit hit;
        bool check = Physics.Raycast(ray, out hit, 600, layerMask);

        if (check == true)
        {
            if (hit.transform.tag == "Enemy" || hit.transform.tag == "Sensei" || hit.transform.tag == "ClubLeader")
            {
                VariableMgr.PlayerScript.AttackHit(hit.transform.gameObject, hit.point, true);
            }
        }
    }
    

    // Update is called once per frame
    void Update () {
        pos1 = StartPos.transform.position;
        pos2 = pos1 + StartPos.transform.forward * 500;

        ray.origin = pos1;
        ray.direction = StartPos.transform.forward;
        RaycastHit hit;
        bool check = Physics.Raycast(ray,out hit,500,layerMask);
         
        if (check == true) {
            
            //衝突しているオブジェクトがある場合
            //線の終点位置を対象のオブジェクトの座標で上書きで取得した値で上書き

            pos2 = hit.point;
        }
        if (VariableMgr.PlayerScript.IsCar()) {
            lineRenderer.SetPosition(0, pos1);
            lineRenderer.SetPosition(1, pos1 + StartPos.transform.forward * 0.1f);
        } else {
            lineRenderer.SetPosition(0, pos1);
            lineRenderer.SetPosition(1, pos2);
        }
    }
}
