using UnityEngine;

public class PlayerFoot : MonoBehaviour {
    /// <summary>
    /// True while touching a Map-tagged trigger. Leaving any Map collider clears it, even if
    /// another one is still touching.
    /// </summary>
    public bool bGround;

    // Use this for initialization
    void Start()
    {

    }
    public bool IsGround() {
        return bGround;
    }
    //マテリアルを付けておく。
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Map"))
        {
            bGround = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Map"))
        {
            bGround = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
