using UnityEngine;

public class Location : MonoBehaviour {
	// 0ターゲット
	// 1スタートー
	// 2上部右腕
	// 3上部左腕
	// 4上部右足
	// 5上部左足
	// 6上部体
	// 7上部胸
	// 8上部頭

	public int No = 1;	

	public int GetNo() {
		return No;
	}
}
