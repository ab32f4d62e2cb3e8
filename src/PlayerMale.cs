/*
 * Spawns the first prefab in modelList at this object's position with no rotation and returns it.
 */
using UnityEngine;

public class PlayerMale : MonoBehaviour {

    public GameObject[] modelList;

    // Use this for initialization
    void Start()
    {

    }
    public GameObject CreateObj() {
        GameObject obj = Instantiate(modelList[0], this.transform.position, Quaternion.identity);
        return obj;
    }

}
