/*
 * Fades a see-through effect in and out with a small task state machine driven by Update. OnVision
 * enables the effect and raises its transparency by 3 per second up to 1, so a full fade takes
 * about a third of a second. OffVision lowers it to 0, then disables the effect, turns occlusion
 * culling back on and returns to the idle task.
 */
using UnityEngine;

public class PlayerVision : MonoBehaviour {
    public Camera camera;
    public SeeThroughSystem visionsystem;
    // Use this for initialization
    int TaskIndex;
    float TaskCount;
    void Start () {
        camera.useOcclusionCulling = true;
        visionsystem.enabled = false;
        SetTask(0);
    }
    void SetTask(int no) {
        TaskIndex = no;
        TaskCount = 0;
    }

    public void OnVision() {
        SetTask(1);
        visionsystem.enabled = true;
    }
    public void OffVision() {
        SetTask(2);
    }
    void Task0() {  }
    //出現
    void Task1() {
        if (visionsystem.transparency < 1.0f) {
            visionsystem.transparency += Time.deltaTime*3.0f;
        } else {
            visionsystem.transparency = 1.0f;
        }

    }
    //消去
    void Task2() {
        if (visionsystem.transparency > 0.0f) {
            visionsystem.transparency -= Time.deltaTime * 3.0f;
        } else {
            visionsystem.transparency = 0.0f;
            visionsystem.enabled = false;
            camera.useOcclusionCulling = true;
            SetTask(0);
        }
    }
    void Update () {
		switch(TaskIndex) {
            case 0: Task0(); break;
            case 1: Task1(); break;
            case 2: Task2(); break;
            // Task 3 is accepted but does nothing.
            case 3: break;
        }
	}
}
