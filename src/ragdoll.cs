/*
 * Spawns a copy of ragdollPrefab at originalRoot's position and rotation, sets the given local
 * scale, and returns the new object.
 */
using UnityEngine;

public class ragdoll : MonoBehaviour
{
    public GameObject ragdollPrefab;


    public GameObject GenerateRemake(Transform originalRoot, Vector3 velocity, Vector3 scale)
    {
        GameObject ragdoll = Instantiate(ragdollPrefab, originalRoot.transform.position, originalRoot.transform.rotation);
        ragdoll.transform.localScale = scale;
        return ragdoll;
    }
}
