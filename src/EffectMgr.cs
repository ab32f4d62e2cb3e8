/*
 * Pools the effect prefabs in Awake and spawns them on request at a given position and rotation.
 * Every Spawn call passes the same trailing arguments (2, true, -1). The blood effects return
 * early while EditCanvas.Blood is false. The collision and text effects are set up through their
 * own components after spawning.
 */
using Common;
using UnityEngine;

public class EffectMgr : MonoBehaviour
{
    public GameObject BloodDead;
    public GameObject BloodPool;
    public GameObject BloodSlash;
    public GameObject BloodFire;
    public GameObject MagmaShot;
    public GameObject IceStrike;
    public GameObject BlowCollision;
    public GameObject TextEff;

    /// <summary>
    /// The pools must exist before any On* call. Awake runs before the Start of objects loaded with
    /// it. MagmaShot gets 16 slots and TextEff 24, and all the others get 8.
    /// </summary>
    private void Awake()
    {
        PoolManager.CreatePool(BloodDead, 8);
        PoolManager.CreatePool(BloodPool, 8);
        PoolManager.CreatePool(BloodSlash, 8);
        PoolManager.CreatePool(BloodFire, 8);
        PoolManager.CreatePool(MagmaShot, 16);
        PoolManager.CreatePool(IceStrike, 8);
        PoolManager.CreatePool(BlowCollision, 8);
        PoolManager.CreatePool(TextEff, 24);
    }

    public void OnBloodDead(Vector3 pos, Quaternion rot)
    {
        // Checked on every call, so toggling blood off stops new blood effects at once.
        if (EditCanvas.Blood == false)
        {
            return;
        }
        PoolManager.Spawn(BloodDead, pos, rot, 2, true, -1);
    }

    public void OnBloodPool(Vector3 pos, Quaternion rot)
    {
        if (EditCanvas.Blood == false)
        {
            return;
        }
        PoolManager.Spawn(BloodPool, pos, rot, 2, true, -1);
    }

    public void OnBloodSlash(Vector3 pos, Quaternion rot)
    {
        if (EditCanvas.Blood == false)
        {
            return;
        }
        PoolManager.Spawn(BloodSlash, pos, rot, 2, true, -1);

    }
    public void OnBloodFire(Vector3 pos, Quaternion rot)
    {
        if (EditCanvas.Blood == false)
        {
            return;
        }
        PoolManager.Spawn(BloodFire, pos, rot, 2, true, -1);
    }

    public void OnMagmaShot(Vector3 pos, Quaternion rot)
    {
        PoolManager.Spawn(MagmaShot, pos, rot, 2, true, -1);
    }

    /// <summary>
    /// Spawned at the transform's position and rotation, and SetUp then receives the transform
    /// itself with str and pow. If the spawned object has no BlowCollision component, setup is
    /// skipped.
    /// </summary>
    public void OnBlowCollision(string str, Transform trans, float pow = 1f)
    {
        GameObject obj = PoolManager.Spawn(BlowCollision, trans.position, trans.rotation, 2, true, -1);
        BlowCollision bc = obj.GetComponent<BlowCollision>();
        if (bc)
        {
            bc.SetUp(trans, str, pow);
        }
    }


    public void OnIceStrike(Vector3 pos, Quaternion rot)
    {
        PoolManager.Spawn(IceStrike, pos, rot, 2, true, -1);
    }

    /// <summary>
    /// The r, g and b colour values go to TextEffect.SetText. The spawned object and its component
    /// are both null-checked before use.
    /// </summary>
    public void OnTextEffect(string str, Vector3 pos, float r, float g, float b)
    {
        GameObject obj = PoolManager.Spawn(TextEff, pos, Quaternion.identity, 2, true, -1);
        if (obj)
        {
            TextEffect te = obj.GetComponent<TextEffect>();
            if (te)
            {
                te.SetText(str, r, g, b);
            }
        }
    }
}
