/*
 * Keeps one spawned model: Create destroys the previous one, instantiates ModelList[No] here as a
 * child, and records No.
 */
using UnityEngine;

public class GiftModel : MonoBehaviour
{
	public GameObject[] ModelList;
	public int m_No;
	private GameObject model;

	public int GetNo()
	{
		return m_No;
	}

	public GameObject Create(int No)
	{
		if(model)
		{
			Destroy(model);
		}

		model = Instantiate(ModelList[No],transform.position,transform.rotation);
		model.transform.parent = transform;
		m_No = No;
		return model;
	}
}
