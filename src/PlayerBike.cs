/*
 * Holds the left and right pedal objects, with no behaviour.
 */
using UnityEngine;

public class PlayerBike : MonoBehaviour {
	public GameObject PedalL;
	public GameObject PedalR;
}
