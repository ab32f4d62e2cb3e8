/*
 * Pooled floating label: it rises at 0.5 units per second, and after 1.5 seconds it fades out over
 * about 1 second, then returns itself to the pool.
 */
using UnityEngine;

public class TextEffect : MonoBehaviour
{
	public TextMesh m_textMesh;

	private float m_count;

	private float m_alpha = 1f;

	private float m_r = 1f;

	private float m_g = 1f;

	private float m_b = 1f;

	private void OnSpawn()
	{
		// Resets the timer and alpha so a reused instance fades from the start again.
		m_count = 0f;
		m_alpha = 1f;
		m_textMesh.text = "test";
	}

	public void SetText(string name, float r, float g, float b)
	{
		m_r = r;
		m_g = g;
		m_b = b;
		m_textMesh.text = name;
	}

	private void Update()
	{
		base.transform.position += new Vector3(0f, 0.5f * Time.deltaTime, 0f);
		m_textMesh.color = new Color(m_r, m_g, m_b, m_alpha);
		m_count += Time.deltaTime;
		if (m_count > 1.5f)
		{
			m_alpha -= Time.deltaTime;
		}
		// Alpha falls from 1 at one unit per second, so a label lasts about 2.5 seconds in all.
		if (m_alpha < 0f)
		{
			m_alpha = 0f;
			PoolManager.Despawn(base.gameObject);
		}
	}
}
