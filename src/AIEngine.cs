/*
 * Runs a per-frame state machine that drives a character's NavMeshAgent and Animator by the
 * current Node: walking to a target object, following or chasing the player, briefly facing the
 * player, or standing still. SetAI must supply the animator and agent before Update or SetNode use
 * them. The count field is one timer shared by Stop, Reaction and the Chase attack cycle, and
 * SetNode zeroes it on every change. GotoMove switches itself to Goal on arrival.
 */
using UnityEngine;

public class AIEngine : MonoBehaviour
{
	public enum Node
	{
		Normal,
		GotoMove,
		Reaction,
		Follow,
		Chase,
		Stop,
		Goal,
	}
	Node m_Node = Node.Normal;
	/// <summary>
	/// When true, arriving in GotoMove snaps this object's position and rotation onto the target's.
	/// </summary>
	bool bPos = true;

	GameObject targetObj = null;

	UnityEngine.AI.NavMeshAgent nav = null;
	Animator anim = null;
	Quaternion targetRotation;
	Vector3 moveDirection;

	float AttackDistance = 2.0f;
	float AttackTime = 2.0f;
	float Delay = 1.0f;
	float Speed = 0f;
	bool bSit = false;
	bool bGoalF = false;

	float distance = 0f;
	
	float count = 0f;
	/// <summary>
	/// Time spent in attack range, counted toward Delay; SetAttackDistance presets it to d, so the
	/// first slash waits only AttackTime (defaults: about 2 s) while later ones wait Delay plus
	/// AttackTime (about 3 s).
	/// </summary>
	float delayCount = 0f;

	public void SetAI( Animator a, UnityEngine.AI.NavMeshAgent n )
	{
		anim = a;
		nav = n;
	}

	public void SetAttackDistance( float a = 2.0f, float t = 2.0f, float d = 1.0f )
	{
		AttackDistance = a;
		AttackTime = t;
		Delay = d;
		delayCount = d;
	}

	public float GetTargetDistance()
	{
		return distance;
	}

	public void SetTargetObj( GameObject obj )
	{
		targetObj = obj;
	}

	public void SetPosFlag( bool s )
	{
		bPos = s;
	}
	public void SetSitFlag( bool s )
	{
		bSit = s;
	}

	public void SetSpeed( float s )
	{
		Speed = s;
	}

	/// <summary>
	/// Clears the sit bool for every node except Goal and Normal so a seated character stands
	/// before acting, and re-arms GoalTrigger on entering Goal or GotoMove.
	/// </summary>
	public void SetNode( Node n )
	{
		m_Node = n;
		count = 0.0f;

		if( n != Node.Goal && n != Node.Normal )
		{
			anim.SetBool( "sit", false );		
		}

		if( n == Node.Goal || n == Node.GotoMove )
		{
			bGoalF = false;
		}
	}

	public Node GetNode()
	{
		return m_Node;	
	}

	/// <summary>
	/// Returns true on the first call, then false until SetNode enters Goal or GotoMove again.
	/// </summary>
	public bool GoalTrigger()
	{
		if( !bGoalF )
		{
			bGoalF = true;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Only yaw is turned because the height difference is dropped; at speed 4 and 60 fps each
	/// frame covers about 0.067 of the remaining turn.
	/// </summary>
	public void LookPlayer( Vector3 Pos, float speed )
	{
		moveDirection = Pos - transform.position;
		moveDirection.y = 0;
		moveDirection.Normalize();

		targetRotation = Quaternion.LookRotation( moveDirection );

		transform.rotation = Quaternion.Slerp( transform.rotation, targetRotation, Time.deltaTime * speed );
	}

	void Update()
	{
		switch( m_Node )
		{
			case Node.Goal:
			anim.SetFloat( "speed", 0.0f );
			break;

			case Node.Normal:
			break;
			
			case Node.GotoMove:
			if( targetObj )
			{
				// The destination is reset every frame so a moving target is tracked; speed is
				// applied only while a path exists.
				nav.SetDestination( targetObj.transform.position );
				if( nav.hasPath )
				{
					nav.speed = Speed;
					anim.SetFloat( "speed", Speed );
				}
				else
				{
					anim.SetFloat( "speed", 0.0f );
					nav.speed = 0.0f;
				}

				distance = Vector3.Distance( targetObj.transform.position, transform.position );
				// Within 0.5 units counts as arrival, after which Goal only keeps the speed at
				// zero.
				if( distance < 0.5f )
				{
					if( bPos )
					{
						transform.position = targetObj.transform.position;
						transform.rotation = targetObj.transform.rotation;
					}
					if( bSit )
					{
						anim.SetTrigger( "SitTrigger" );
						anim.SetBool( "sit", true );
					}
					else
					{
						anim.SetBool( "sit", false );		
					}

					nav.speed = 0.0f;
					anim.SetFloat( "speed", 0.0f );
					SetNode( Node.Goal );
				}
			}
			else
			{
				// With no target set, GotoMove ends at once.
				nav.speed = 0.0f;
				anim.SetFloat( "speed", 0.0f );
				SetNode( Node.Goal );
			}
			break;

			case Node.Reaction:
			nav.speed = 0.0f;
			anim.SetFloat( "speed", 0.0f );

			LookPlayer( VariableMgr.PlayerObj.transform.position, 4.0f );

			count += Time.deltaTime;
			// Reaction lasts just over one second, then the character returns to Normal.
			if( count > 1.0f )
			{
				SetNode( Node.Normal );
			}
			break;

			case Node.Follow:
			if( VariableMgr.PlayerObj )
			{
				nav.SetDestination( VariableMgr.PlayerObj.transform.position );
				distance = Vector3.Distance( VariableMgr.PlayerObj.transform.position, transform.position );

				if( nav.hasPath )
				{
					// Speed bands: beyond 10 units it runs at 4, between 3 and 10 it walks at 2 (a
					// distance of 5 gives 2), and within 3 it stops and turns to face the player.
					if( distance > 10.0f )
					{
						nav.speed = 4.0f;
						anim.SetFloat( "speed", 4.0f );
					}
					else
					if( distance > 3.0f )
					{
						nav.speed = 2.0f;
						anim.SetFloat( "speed", 2.0f );
					}
					else
					{
						nav.speed = 0.0f;
						anim.SetFloat( "speed", 0.0f );

						LookPlayer( VariableMgr.PlayerObj.transform.position, 4.0f );
					}
				}
				else
				{
					nav.speed = 0.0f;
					anim.SetFloat( "speed", 0.0f );
				}
			}
			break;

			case Node.Stop:
			nav.speed = 0.0f;
			anim.SetFloat( "speed", 0.0f );

			count += Time.deltaTime;
			if( count > 1.0f )
			{
				SetNode( Node.Normal );
			}
			break;

			case Node.Chase:
			if( VariableMgr.PlayerObj && !VariableMgr.PlayerScript.IsDead() )
			{
				nav.SetDestination( VariableMgr.PlayerObj.transform.position );
				distance = Vector3.Distance( VariableMgr.PlayerObj.transform.position, transform.position );

				if( nav.hasPath )
				{
					if( distance > this.AttackDistance )
					{
						nav.speed = 4.0f;
						anim.SetFloat( "speed", 4.0f );
						// Leaving attack range restarts the AttackTime wait but keeps delayCount.
						count = 0.0f;
					}
					else
					{
						nav.speed = 0.0f;
						anim.SetFloat( "speed", 0.0f );

						LookPlayer( VariableMgr.PlayerObj.transform.position, 4.0f );

						delayCount += Time.deltaTime;
						if( delayCount > Delay )
						{
							count += Time.deltaTime;
							if( count > AttackTime )
							{
								anim.SetTrigger( "SlashTrigger" );
								count = 0.0f;
								delayCount = 0.0f;
							}
						}
					}
				}
				else
				{
					nav.speed = 0.0f;
					anim.SetFloat( "speed", 0.0f );
				}
			}
			else
			{
				nav.speed = 0.0f;
				anim.SetFloat( "speed", 0.0f );
			}
			break;
		}
	}
}
