/*
 * Slides a talk panel chosen from the prefab list in from the left and, on OffDispUI, slides it
 * back out and destroys it. Update runs task 1 for the slide in and task 2 for the slide out, and
 * idles at 0 between them.
 */
using UnityEngine;

public class TalkUI : MonoBehaviour
{
	public GameObject[] obj;

	private GameObject CanvasObj;

	private Vector3 startPos = new Vector3(-900f, -20f, 0f);

	private Vector3 moveDistance = new Vector3(0f, 0f, 0f);

	private RectTransform rt;

	private float scale;

	private int TaskIndex;

	private int UIIndex;

	private void Start()
	{
	}

	private void SetTask(int no)
	{
		TaskIndex = no;
	}

	public bool IsActive()
	{
		if (CanvasObj != null)
		{
			return true;
		}
		return false;
	}

	public void OnDispUI(int no)
	{
		// There is no check for an existing panel, so each call instantiates a new one and
		// CanvasObj keeps only the newest.
		UIIndex = no;
		CanvasObj = Object.Instantiate(obj[UIIndex]);
		CanvasObj.transform.SetParent(base.transform, false);
		rt = CanvasObj.GetComponent<RectTransform>();
		rt.localPosition = startPos;
		SetTask(1);
	}

	public void OffDispUI()
	{
		// The slide out starts from the current scale, so calling it mid-slide reverses the motion
		// from where the panel is.
		SetTask(2);
	}

	private void Update()
	{
		switch (TaskIndex)
		{
		case 1:
			scale += Time.deltaTime * 4f;
			if (scale > 1f)
			{
				scale = 1f;
				SetTask(0);
			}
			rt.localScale = new Vector2(1f, 1f);
			// Scale runs from 0 to 1, so x moves from -900 to -300 over about 0.25 seconds.
			moveDistance.x = scale * 600f;
			rt.localPosition = startPos + moveDistance;
			break;
		case 2:
			scale -= Time.deltaTime * 4f;
			if (scale < 0f)
			{
				Object.Destroy(CanvasObj);
				scale = 0f;
				SetTask(0);
			}
			rt.localScale = new Vector2(1f, 1f);
			moveDistance.x = scale * 600f;
			rt.localPosition = startPos + moveDistance;
			break;
		}
	}
}
