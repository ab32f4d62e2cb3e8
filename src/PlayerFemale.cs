using UnityEngine;

public class PlayerFemale : MonoBehaviour {

    public GameObject[] modelList;

    // Use this for initialization
    void Start () {
		
	}

    /// <summary>
    /// Spawns modelList[0] here with no rotation. The caller owns the copy.
    /// </summary>
    public GameObject CreateObj() {
        GameObject obj = Instantiate(modelList[0], this.transform.position, Quaternion.identity);
        return obj;
    }
    // Update is called once per frame
    void Update () {
		
	}
}
