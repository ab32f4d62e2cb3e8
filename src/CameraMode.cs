/*
 * Moves an OrbitCam's distance and a target object's local offset toward a preset chosen by index.
 * SetCameraMode or Add picks the preset. Each Update steps the distance 4 units per second toward
 * it and eases the target toward that preset's offset. On arrival both snap exactly into place and
 * the index resets to 0, which freezes them until the next request. Add cycles only through modes
 * 1 to 3.
 */
using UnityEngine;
public class CameraMode : MonoBehaviour
{
    public GameObject TargetObj;
    private OrbitCam orbitCamera;
    private int m_CameraMode;
    private int m_Index;
    private Vector3 NormalPos = new Vector3(0, 1.3f, 0);
    private Vector3 ShotPos = new Vector3(0, 1.5f, 0);
    private Vector3 GunPos = new Vector3(0.35f, 1.6f, 0);
    private float shooting_distance;
    /// <summary>
    /// Current distance, starting equal to the middle preset. It carries over between modes, so
    /// each transition starts where the previous one stopped.
    /// </summary>
    private float distance = 2.7f;
    private float Short_distance = 1.0f;
    private float Middle_distance = 2.7f;
    private float Long_distance = 5.0f;
    private float SuperLong_distance = 16f;
    private float Gun_distance = 1.8f;
    void Start()
    {
        orbitCamera = this.gameObject.GetComponent<OrbitCam>();
    }

    /*
     * 0:蜃ｺ鬆倥Δ繝ｼ繝・
     * 1:驕荊・ｺ撰ｼ・+
     * 2:荳ｭ・ｺ撰ｼ・+
     * 3:遏ｭ・ｺ撰ｼ・-
     * 4:蟆・・
     */
    public void SetCameraMode(int index)
    {
        // Only m_Index is set; m_CameraMode is left alone, so a later Add continues from its own
        // counter, not from this index.
        m_Index = index;
    }


    public void Add()
    {
        // Cycles 1, 2, 3, then back to 1. From the initial 0, the first call gives 1, the long
        // distance.
        m_CameraMode += 1;
        if (m_CameraMode > 3) m_CameraMode = 1;
        m_Index = m_CameraMode;
    }

    void Update()
    {
        // Per-frame step of 4 units per second, also used as the arrival tolerance in each case
        // below.
        float speed = (Time.deltaTime * 4);
        switch (m_Index)
        {
            default: break;
            case 1://驕
                // The Slerp t is deltaTime times 20, so at 60 fps the target closes about a third
                // of the gap each frame; on frames slower than 0.05 s, t passes 1 and is clamped.
                TargetObj.transform.localPosition = Vector3.Slerp(TargetObj.transform.localPosition, NormalPos, Time.deltaTime * 20f);
                // Example: from 2.7 at 60 fps each frame adds about 0.067, so reaching 5.0 takes
                // about 35 frames before the snap below.
                if (distance < Long_distance) distance += (speed);
                else distance -= (speed);
                if (Mathf.Abs(distance - Long_distance) < speed)
                {
                    distance = Long_distance;
                    // Index 0 falls to the default case, so nothing moves until a new mode is set.
                    m_Index = 0;
                    TargetObj.transform.localPosition = NormalPos;
                }
                orbitCamera.Distance = distance;
                break;
            case 2://荳ｭ
                TargetObj.transform.localPosition = Vector3.Slerp(TargetObj.transform.localPosition, NormalPos, Time.deltaTime * 20f);
                // Same 4 units per second as speed, written out inline.
                if (distance > Middle_distance) distance -= Time.deltaTime * 4;
                else distance += Time.deltaTime * 4;
                if (Mathf.Abs(distance - Middle_distance) < speed)
                {
                    distance = Middle_distance;
                    m_Index = 0;
                    TargetObj.transform.localPosition = NormalPos;
                }
                orbitCamera.Distance = distance;
                break;
            case 3://遏ｭ
                TargetObj.transform.localPosition = Vector3.Slerp(TargetObj.transform.localPosition, NormalPos, Time.deltaTime * 20f);
                if (distance > Short_distance) distance -= (speed);
                else distance += (speed);
                if (Mathf.Abs(distance - Short_distance) < speed)
                {
                    distance = Short_distance;
                    m_Index = 0;
                    TargetObj.transform.localPosition = NormalPos;
                }
                orbitCamera.Distance = distance;
                break;
            case 4://蟆・・
                // Eases toward the higher ShotPos while the distance moves toward
                // shooting_distance.
                TargetObj.transform.localPosition = Vector3.Slerp(TargetObj.transform.localPosition, ShotPos, Time.deltaTime * 20f);
                if (distance > shooting_distance) distance -= (speed);
                else distance += (speed);
                if (Mathf.Abs(distance - shooting_distance) < speed)
                {
                    distance = shooting_distance;
                    m_Index = 0;
                    TargetObj.transform.localPosition =  ShotPos;
                }
                orbitCamera.Distance = distance;
                break;
            case 5://讓ｪ縺九ｉ隕九ｋ
                TargetObj.transform.localPosition = Vector3.Slerp(TargetObj.transform.localPosition, NormalPos, Time.deltaTime * 20f);
                if (distance < SuperLong_distance) distance += (speed);
                else distance -= (speed);
                if (Mathf.Abs(distance - SuperLong_distance) < speed)
                {
                    distance = SuperLong_distance;
                    m_Index = 0;
                    TargetObj.transform.localPosition = NormalPos;
                }
                orbitCamera.Distance = distance;
                break;
            case 6:   //驫・笆・
                // Eases more slowly (rate 5 instead of 20) toward an offset shifted sideways and
                // up. This mode also forces the orbit tilt to 20 on every frame it runs.
                TargetObj.transform.localPosition = Vector3.Slerp(TargetObj.transform.localPosition, GunPos, Time.deltaTime * 5f);
                if (distance < Gun_distance) distance += (speed);
                else distance -= (speed);
                if (Mathf.Abs(distance - Gun_distance) < speed)
                {
                    distance = Gun_distance;
                    m_Index = 0;
                    TargetObj.transform.localPosition = GunPos;
                }
                orbitCamera.Distance = distance;
                orbitCamera.Tilt = 20;
                break;
        }
    }
}
