/*
 * Drives a timed burn cycle in TaskIndex. Fire starts it only while idle and the prompt is shown:
 * the doors open, after 3 s fire and smoke start looping, after 10 s more the doors close and the
 * collider turns on, and after 4 s more the collider turns off and the prompt reappears. SetTask
 * zeroes the shared TaskCount for each step.
 */
using UnityEngine;

public class Incinerator : MonoBehaviour 
{
	public BoxCollider Collision;
	public DoorMove doormoveR;
	public DoorMove doormoveL;
	public MeshRenderer ActionText;
	public ParticleSystem FireParticle;
	public ParticleSystem SmokeParticle;

	private bool Flag = false;

	public int TaskIndex = 0;
	public float TaskCount = 0.0f;

	void SetTask( int no )
	{
		TaskIndex = no;
		TaskCount = 0.0f;
	}

	// Update is called once per frame
	void Update()
	{
		switch( TaskIndex )
		{
			default:break;

			case 0:
			Task0();
			break;

			case 1:
			Task1();
			break;

			case 2:
			Task2();
			break;

			case 3:
			Task3();
			break;
		}
	}

	void Task0()
	{

	}

	void Task1()
	{
		TaskCount += Time.deltaTime;
		if( TaskCount > 3.0f )
		{
			VariableMgr.soundMgr.fireplace( transform.position );

			SetTask( 2 );

			var smoke = SmokeParticle.main;
			smoke.loop = true;
			SmokeParticle.Play();

			var fire = FireParticle.main;
			fire.loop = true;
			FireParticle.Play();
		}
	}

	void Task2()
	{
		TaskCount += Time.deltaTime;
		if( TaskCount > 10.0f )
		{
			Collision.enabled = true;
			SetTask( 3 );
			Close();
			var fire = FireParticle.main;
			// Turning looping off lets the running particles finish instead of stopping them at
			// once.
			fire.loop = false;
			var smoke = SmokeParticle.main;
			smoke.loop = false;
		}
	}

	void Task3()
	{
		TaskCount += Time.deltaTime;
		if( TaskCount > 4.0f )
		{
			Collision.enabled = false;
			SetTask( 0 );

			ActionText.enabled = true;
		}
	}

	public bool Fire()
	{
		// A hidden prompt marks a cycle in progress, so repeated calls return false.
		if( ActionText.enabled == false )	return false;
		if( TaskIndex != 0 )	return false;

		SetTask( 1 ); ;
		Open();

		ActionText.enabled = false;

		var fire = FireParticle.main;
		fire.loop = true;

		return true;
	}

	void Open()
	{
		doormoveL.OpenDoor();
		doormoveR.OpenDoor();
		Flag = true;
	}

	void Close()
	{
		doormoveL.CloseDoor();
		doormoveR.CloseDoor();
		Flag = false;
	}
}
