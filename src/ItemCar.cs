using UnityEngine;

public class ItemCar : MonoBehaviour
{
	public GameObject CarObj;

	private bool Flag;
	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnCar()
    {
        Destroy(this.gameObject);
        Destroy(this);
        // Destroy is deferred to frame end, so transform is still readable here.
        Instantiate(CarObj, this.transform.position, this.transform.rotation);
    }
}
