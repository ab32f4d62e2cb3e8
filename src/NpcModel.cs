/*
 * Instantiates one character prefab under a given parent and exposes its head bone and Animator.
 * Create must run before either getter.
 */
using UnityEngine;

/// <summary>
/// 人用モデル
/// </summary>
public class NpcModel : MonoBehaviour {

	public	GameObject[]	ModelList;

	GameObject	model;
	GameObject	ParrentObj;

	public NpcModel()
	{
	}

	//モデルを生成する
	public GameObject Create(GameObject obj,	int costumeno)
	{
		//すでに作ってあるなら消す
		if ( model )
		{
			// Calling Create again destroys the previous model first.
			GameObject.Destroy(model);
		}
		if ( costumeno >= ModelList.Length )
		{
			// An index past the end of ModelList falls back to prefab 1. For example, index 11
			// with an 8-entry list uses entry 1.
			costumeno = 1;
		}

		//モデルを生成する
		model = GameObject.Instantiate(ModelList[costumeno], obj.transform.position, obj.transform.rotation);
		ParrentObj = obj;
		model.transform.parent = obj.transform;

		return model;
	}

	//頭のトランスフォーム取得
	public Transform GetHeadTransform()
	{
		Transform trans = ComponentExtensions2.FindDeep(model.transform, "Head", false).transform;
		return trans;
	}

	/// <summary>
	/// アニメーター
	/// </summary>
	/// <returns></returns>
	public Animator GetAnimator()
	{
		Animator anim = model.GetComponentInChildren<Animator>();
		return anim;
	}
}
