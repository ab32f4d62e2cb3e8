/*
 * Opens a pair of DoorRot doors when a tagged character enters the trigger, and closes them when
 * one leaves. The swing direction depends on which side of the door the character stands.
 * OnTriggerEnter compares positions along Z, or along X when bZ is off, and stores the choice in
 * breverse. OnTriggerExit reads that same field, so the doors close the way they opened.
 */
using UnityEngine;

public class HWDoor : MonoBehaviour {
    // Z方向か
    [SerializeField]
    bool bZ = true;
    [SerializeField]
    bool bX = false;
    // 高い家か
    [SerializeField]
    bool bHigh = true;
    // 中からなら逆
    bool breverse = false;

    public DoorRot doorrotR;
    public DoorRot doorrotL;

    void OnTriggerEnter(Collider other)
    {
        // もう開いているならなにもしない
        if (doorrotR.IsOpen() || doorrotL.IsOpen())
        {
            // Returning while either leaf is open leaves breverse unchanged, so the close in
            // OnTriggerExit uses the direction chosen when the doors opened.
            return;
        }
        // プレイヤー、敵、猫、先生が入ったとき
        if (other.gameObject.CompareTag("Player") ||
            other.gameObject.CompareTag("Enemy") ||
            other.gameObject.CompareTag("Neko") ||
            other.gameObject.CompareTag("Sensei"))
        {
            // 高い家の場合
            if (bHigh)
            {
                // Z方向
                if (bZ)
                {
                    // opposite
                    if (this.transform.position.z < other.gameObject.transform.position.z)
                    {
                        // For a high house, an entrant with a greater Z sets breverse. Example:
                        // door at z=10 and player at z=12 gives true, so both leaves get OpenDoor.
                        breverse = true;
                    }
                    else
                    {
                        breverse = false;
                    }
                }
                else
                // X方向
                    if (bX)
                    {
                        // X is only tested when bZ is false. If both bZ and bX are false, breverse
                        // keeps its value from the previous entry.
                        if (this.transform.position.x < other.gameObject.transform.position.x)
                        {
                            breverse = true;
                        }
                        else
                        {
                            breverse = false;
                        }
                    }
            }
            else
            {
                // Z方向
                if (bZ)
                {
                    // opposite
                    if (this.transform.position.z > other.gameObject.transform.position.z)
                    {
                        // The low-house test mirrors the high-house one: the same player at z=12
                        // against a door at z=10 gives false here, so the leaves get
                        // OpenDoorReverse.
                        breverse = true;
                    }
                    else
                    {
                        breverse = false;
                    }
                }
                else
                // X方向
                    if (bX)
                    {
                        if (this.transform.position.x > other.gameObject.transform.position.x)
                        {
                            breverse = true;
                        }
                        else
                        {
                            breverse = false;
                        }
                    }
            }

            if (breverse)
            {
                doorrotR.OpenDoor();
                doorrotL.OpenDoor();

            }
            else
            {
                doorrotR.OpenDoorReverse();
                doorrotL.OpenDoorReverse();
            }
            if (other.gameObject.CompareTag("Player"))
            {
                // Only the player triggers the opening sound; other tagged entrants open the doors
                // silently.
                VariableMgr.soundMgr.door(transform.position);
            }
        }
    }

    //----------------------------------------------------------------------
    // とりがー
    //----------------------------------------------------------------------
    void OnTriggerExit(Collider other)
    {
        // プレイヤー、敵、猫、先生が出たとき
        if (other.gameObject.CompareTag("Player") ||
            other.gameObject.CompareTag("Enemy") ||
            other.gameObject.CompareTag("Neko") ||
            other.gameObject.CompareTag("Sensei"))
        {
            if (other.gameObject.CompareTag("Player"))
            {
                VariableMgr.soundMgr.doorclose(transform.position);
            }

            // Closing runs on the exit of any tagged collider, using the direction stored at the
            // last opening.
            if (breverse)
            {
                // 閉じる
                doorrotR.CloseDoor();
                doorrotL.CloseDoor();
            }
            else
            {
                // 閉じる
                doorrotR.CloseDoorReverse();
                doorrotL.CloseDoorReverse();
            }

        }
    }
}
