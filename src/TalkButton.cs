/*
 * Wires its Button so that a click passes the inspector-set number to the player's OnTalk.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalkButton : MonoBehaviour
{
	public int no;

	private void Start()
	{
		Button button = base.transform.GetComponent<Button>();
		button.onClick.AddListener(delegate
		{
			OnClick(no);
		});
	}

	public void OnClick(int no)
	{
		VariableMgr.PlayerScript.OnTalk(no);
	}
}
