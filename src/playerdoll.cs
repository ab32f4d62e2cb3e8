using UnityEngine;

/// <summary>
/// Destroys its own object once more than ten seconds have passed.
/// </summary>
public class playerdoll : MonoBehaviour {
    float framecount;
	
	// Update is called once per frame
	void Update () {
        framecount += Time.deltaTime;
        if (framecount > 10.0f) {
            Destroy(this.gameObject); 
            framecount = 0.0f;
        }

    }
}
