/*
 * Moves and turns a transform each frame from animation curves, and can turn it toward the main
 * camera. Update advances one shared elapsed time, then applies rotation, then translation, then
 * billboarding. Because billboarding runs last, it overrides curve rotation on the axes it sets.
 * Rotation and translation apply only the change in each enabled axis curve between the previous
 * and current time, so motion adds to whatever else moves the object. Each curve reads time scaled
 * by its time modifier, and its output is scaled by its value modifier.
 */
using UnityEngine;

public class QM_Animator : MonoBehaviour
{
    public enum Billboard
    {
        None,
        Y,  // Stay upright but rotate around Y axis to look at camera
        XZ, // Sets X amd Z rotation to same as camera but still rotates around Y
        XYZ // Completely camera-aligned, same rotations as camera
    }

    [Tooltip("Enable animation over time")]
    public bool canRot = true, yCanRot = true;
    [Tooltip("Time modifier for local rotation curve")]
    public float xRotTimeMod = 1, yRotTimeMod = 1, zRotTimeMod = 1;
    [Tooltip("Rotation curve values multiplied by these values")]
    public float xRotValMod = 1, yRotValMod = 1, zRotValMod = 1;
    [Tooltip("Rotation curves")]
    public bool xCanRot;
    public bool zCanRot;
    public Space rotSpace;
    public Billboard billboard;
    public AnimationCurve xRotCurve;
    /// <summary>
    /// With this default linear curve and a value modifier of 1, the y axis turns 360 degrees per
    /// second while time stays inside the curve's 0 to 1 key range.
    /// </summary>
    public AnimationCurve yRotCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public AnimationCurve zRotCurve;

    [Tooltip("Enable animation over time")]
    public bool canTrans = true, yCanTrans = true;
    [Tooltip("Time modifier for local transition curve")]
    public float xTransTimeMod = 1, yTransTimeMod = 1, zTransTimeMod = 1;
    [Tooltip("Transition curve values multiplied by these values")]
    public float xTransValMod = 1, yTransValMod = 1, zTransValMod = 1;
    [Tooltip("Transition curves")]
    public bool xCanTrans;
    public bool zCanTrans;
    public Space transSpace;
    public AnimationCurve xTransCurve;
    public AnimationCurve yTransCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public AnimationCurve zTransCurve;

    private float time;

    private void UpdateRotation(float t0, float t1)
    {
        Vector3 rots = new Vector3();
        if (xCanRot)
            rots.x = (xRotCurve.Evaluate(t1 * xRotTimeMod) - xRotCurve.Evaluate(t0 * xRotTimeMod)) * xRotValMod;
        if (yCanRot)
            rots.y = (yRotCurve.Evaluate(t1 * yRotTimeMod) - yRotCurve.Evaluate(t0 * yRotTimeMod)) * yRotValMod;
        if (zCanRot)
            rots.z = (zRotCurve.Evaluate(t1 * zRotTimeMod) - zRotCurve.Evaluate(t0 * zRotTimeMod)) * zRotValMod;
        // Curve output is treated as turns, so a curve change of 0.25 becomes 90 degrees.
        rots *= 360;
        transform.Rotate(rots, rotSpace);
    }

    private void UpdateBillboard()
    {
        // With no camera tagged main, billboarding is skipped but the curve motion still applied
        // this frame.
        if (Camera.main)
            switch(billboard)
            {
                case Billboard.XYZ:
                    transform.LookAt(Camera.main.transform, Camera.main.transform.up);
                    break;
                case Billboard.XZ:
                    // The Y euler angle is saved first so that only X and Z follow the camera's up
                    // vector.
                    float yRot = transform.localEulerAngles.y;
                    transform.up = Camera.main.transform.up;
                    Vector3 e = transform.localEulerAngles;
                    e.y = yRot;
                    transform.localEulerAngles = e;
                    break;
                case Billboard.Y:
                    Vector3 dif = Camera.main.transform.position - transform.position;
                    // Only the vertical offset is kept, so the look target sits level with the
                    // object: an object at (0,0,0) and a camera at (3,5,4) give the target
                    // (3,0,4).
                    dif.x = dif.z = 0;
                    transform.LookAt(Camera.main.transform.position - dif);
                    break;
                default:
                    break;
            }
    }

    private void UpdateTranslation(float t0, float t1)
    {
        Vector3 transl = new Vector3();
        if (xCanTrans)
            transl.x = (xTransCurve.Evaluate(t1 * xTransTimeMod) - xTransCurve.Evaluate(t0 * xTransTimeMod)) * xTransValMod;
        if (yCanTrans)
            transl.y = (yTransCurve.Evaluate(t1 * yTransTimeMod) - yTransCurve.Evaluate(t0 * yTransTimeMod)) * yTransValMod;
        if (zCanTrans)
            transl.z = (zTransCurve.Evaluate(t1 * zTransTimeMod) - zTransCurve.Evaluate(t0 * zTransTimeMod)) * zTransValMod;
        // Translation values are in world units, and the chosen space decides whether they follow
        // the object's own axes.
        transform.Translate(transl, transSpace);
    }

    // Update is called once per frame
    void Update()
    {
        // t0 is read before time advances, so each frame applies curve(t1) minus curve(t0). Summed
        // over frames these deltas equal curve(time) minus curve(0), whatever the frame rate, and
        // time keeps running while rotation or translation is switched off.
        float t0 = time;
        time += Time.deltaTime;
        if (canRot)
            UpdateRotation(t0, time);
        if (canTrans)
            UpdateTranslation(t0, time);
        UpdateBillboard();
    }
}
