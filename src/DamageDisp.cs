using UnityEngine;

/// <summary>
/// ダメージ表記
/// </summary>
public class DamageDisp : MonoBehaviour 
{
	private TextMesh tetxMesh;	//!テキストメッシュとカウント
	private int num = 0;
	private float TaskCount = 0;

	// Use this for initialization
	void Start () 
	{
		tetxMesh = gameObject.GetComponent<TextMesh>();
		// Faces the camera from the first frame so the number is never seen edge-on.
		transform.LookAt(Camera.main.transform);
	}

	// Update is called once per frame
	void Update () 
	{
		//秒数取得
		TaskCount += Time.deltaTime;

		//1秒で削除
		if(TaskCount > 1.0f)
		{
			// Lives for one second, rising 1 unit per second, so it ends about 1 unit above its
			// start.
			Destroy(gameObject);
			Destroy(this);
		}

		transform.LookAt(Camera.main.transform);
	
		Vector3 pos = transform.position; 
		pos.y+= 1f * Time.deltaTime;
		transform.position = pos;

		string str = num.ToString();
		// The text is rewritten every frame, so a later OnDisp changes the shown value at once.
		tetxMesh.text = str;
	}

	/// <summary>
	/// ダメージの表示
	/// </summary>
	public void OnDisp(Vector3 pos,int a)
	{
		transform.LookAt(Camera.main.transform);
		transform.position = pos;
		num = a;
	}
}
