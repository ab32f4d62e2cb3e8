/*
 * A tap on this character opens the boy or girl creation scene in edit mode and records the
 * current scene to return to.
 */
using Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class TapCharactorEdit : MonoBehaviour
{
	public bool bFemale;

	private void OnMouseDown()
	{
		// Taps are ignored while any UI element holds the selection.
		if (!(EventSystem.current.currentSelectedGameObject != null))
		{
			Global.PlaySe(1);
			MaleSelect.bCreateMode = false;
			MaleSelect.PrevSceneName = SceneManager.GetActiveScene().name;
			if (bFemale)
			{
				SceneManager.LoadScene("creategirl");
			}
			else
			{
				SceneManager.LoadScene("createboy");
			}
		}
	}
}
