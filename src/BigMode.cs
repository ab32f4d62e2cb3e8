/*
 * Animates the object's uniform scale between 1.0 and 1.62 at one unit per second, where m_Index 0
 * is idle, 1 shrinks and 2 grows.
 */
using UnityEngine;

public class BigMode : MonoBehaviour {

	
	public int m_Index = 0;
	private float m_Scale = 1.0f;
	private float BigScale = 1.62f;
	private float NormalScale = 1.0f;
	
	public void SetNormalScale()
	{
		m_Index = 1;
	}
	
	public void SetBigScale()
	{
		m_Index = 2;
	}
	
	void Update ()
	{
		switch (m_Index) {
		case 0:
			break;
		case 1:
			if( m_Scale > NormalScale ){
				m_Scale -= Time.deltaTime;
			}
			else{
				m_Scale = NormalScale;
				m_Index = 0;
			}
			transform.localScale = new Vector3(m_Scale,m_Scale,m_Scale);
			break;
		case 2:
			if( m_Scale < BigScale ){
				// From 1.0 the grow takes about 0.62 seconds; a last step may overshoot slightly
				// until the next frame snaps it to 1.62 and returns to idle.
				m_Scale += Time.deltaTime;
			}
			else{
				m_Scale = BigScale;
				m_Index = 0;
			}
			transform.localScale = new Vector3(m_Scale,m_Scale,m_Scale);
			break;
		}
	}
}
