/*
 * Carries a sender transform and an optional name, which is empty by default.
 */
using UnityEngine;

public class FootStepObject 
{
	public string name;
	public Transform sender;

	public FootStepObject(Transform sender,
		string name = "")
	{
		this.name = name;
		this.sender = sender;
	}
}
