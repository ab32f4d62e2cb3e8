/*
 * Shows one notice panel chosen from the prefab list, slides it down into view, holds it, then
 * slides it back up and destroys it. OnDispUI creates the panel and starts task 1, and Update then
 * steps through the tasks: 1 slides in, 2 holds for 2 seconds, 3 slides out and destroys, and 0
 * idles.
 */
using UnityEngine;

public class NoticeUI : MonoBehaviour
{
	public GameObject[] obj;

	private GameObject CanvasObj;

	private Vector3 startPos = new Vector3(0f, 400f, 0f);

	private Vector3 moveDistance = new Vector3(0f, 0f, 0f);

	private RectTransform rt;

	private float scale;

	private int TaskIndex;

	private int UIIndex;

	private float taskcount;

	private void SetTask(int no)
	{
		taskcount = 0f;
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
		// If a notice is already showing, the call is ignored rather than queued.
		if (!CanvasObj)
		{
			UIIndex = no;
			CanvasObj = Object.Instantiate(obj[UIIndex]);
			CanvasObj.transform.SetParent(base.transform, false);
			rt = CanvasObj.GetComponent<RectTransform>();
			rt.localPosition = startPos;
			SetTask(1);
		}
	}

	private void Update()
	{
		switch (TaskIndex)
		{
		case 1:
			// At 4 per second the slide takes about 0.25 seconds.
			scale += Time.deltaTime * 4f;
			if (scale > 1f)
			{
				scale = 1f;
				SetTask(2);
			}
			rt.localScale = new Vector2(1f, 1f);
			// Scale runs from 0 to 1, so the offset runs from 0 to -150 and the panel moves from y
			// 400 down to y 250.
			moveDistance.y = scale * -150f;
			rt.localPosition = startPos + moveDistance;
			break;
		case 2:
			taskcount += Time.deltaTime;
			if (taskcount > 2f)
			{
				SetTask(3);
			}
			break;
		case 3:
			scale -= Time.deltaTime * 4f;
			if (scale < 0f)
			{
				Object.Destroy(CanvasObj);
				scale = 0f;
				SetTask(0);
			}
			rt.localScale = new Vector2(1f, 1f);
			moveDistance.y = scale * -150f;
			rt.localPosition = startPos + moveDistance;
			break;
		}
	}
}
