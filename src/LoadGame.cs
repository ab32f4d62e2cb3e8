using UnityEngine;
using UnityEngine.UI;

public class LoadGame : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Interstitial ad request made once, when this loading screen starts.
		Common.Ad.OnInterstitial(false);
	}
}
