using UnityEngine;
using System.Collections.Generic;

namespace MelroNex
{
	/// <summary>
	/// The local axis a bone runs along (PhysicalBone.boneAxis).
	/// </summary>
	public enum AxisEnum
	{
		x,
		xReverse,
		y,
		yReverse,
		z,
		zReverse,
	}

	/// <summary>
	/// One spring bone: a transform with children, whose tip is a verlet point at the bone's length
	/// along boneAxis. Each step the tip keeps its inertia, springs back toward the rest pose (the
	/// rest local rotation under the parent's current pose), takes gravity and the manager's force,
	/// keeps its length and limits and is pushed out of colliders; then the transform is turned to
	/// point at it. PhysicalBone steps bones parent first, so a child rests on its solved parent.
	/// Tips are kept relative to the manager's position (globalPos).
	/// Serializable so Instantiate copies bones with their PhysicalBone and points them at the copies.
	/// </summary>
	[System.Serializable]
	public class PhysicalBoneBase
	{
		// A root moving farther than this in one frame is a warp: the chain restarts at rest.
		private const float WARP_DISTANCE = 1f;
		// Share of the speed kept on a collider's surface when colliderFriction is on.
		private const float COLLIDER_FRICTION = 0.5f;

		public Transform transform;
		private BoneAttribute attribute;
		private int depth;
		private int index;
		private Quaternion restLocalRotation;
		private Vector3 localTip;
		private float length;
		private float radius;

		private bool started = false;
		private Vector3 tip;
		private Vector3 prevTip;
		private Vector3 prevRootPos;
		private float stepCount = 1;
		// Smoothing: the tip is tweened from the last solved tip toward the next inertial one.
		private Vector3 tweenFrom;
		private Vector3 tweenTo;

		/// <summary>
		/// centerPos is the mean of the children's world positions; its distance sets the length.
		/// </summary>
		public PhysicalBoneBase(Transform tf, BoneAttribute attr, Vector3 centerPos, int depth, int index)
		{
			transform = tf;
			attribute = attr;
			this.depth = depth;
			this.index = index;
			restLocalRotation = tf.localRotation;
			localTip = tf.InverseTransformPoint(centerPos);
		}

		/// <summary>
		/// Runs loop fixed steps of dt. Mass, stiffness and air friction come from the attribute when
		/// useIndividualAttribute is set, the radius when useIndividualRadius is set.
		/// </summary>
		public void DoUpdate(float gravity, float energyDecay, float mass, float stiffness, float airFriction,
			float radius, float radiusScale, Vector3 rotAxis, float maxRotAngle, Vector3 boneAxis, Vector3 force,
			Vector3 velocityScale, bool selfCollision, PhysicalBoneBase[] bones, bool colliderFriction,
			List<PhysicalBoneCollider> globalColliders, List<PhysicalBoneCollider> localColliders, float loop,
			Vector3 globalPos, Vector3 rootPos, float dt)
		{
			if (attribute.useIndividualAttribute)
			{
				mass = attribute.mass;
				stiffness = attribute.stiffness;
				airFriction = attribute.airFriction;
			}
			this.radius = (attribute.useIndividualRadius ? attribute.radius : radius) * radiusScale;

			transform.localRotation = restLocalRotation;
			Vector3 root = transform.position;
			length = (transform.TransformPoint(localTip) - root).magnitude;
			Vector3 restTip = root + transform.TransformDirection(boneAxis).normalized * length;
			if (!started || (rootPos - prevRootPos).sqrMagnitude > WARP_DISTANCE * WARP_DISTANCE)
			{
				tip = prevTip = tweenFrom = tweenTo = restTip - globalPos;
				prevRootPos = rootPos;
				started = true;
			}
			// Drag and decay act on the swing, the motion relative to the chain's root, so a chain
			// carried at a steady speed hangs as at rest.
			Vector3 rootStep = (rootPos - prevRootPos) / loop;
			prevRootPos = rootPos;
			stepCount = loop;
			if (length < 1e-5f)
			{
				return;
			}

			// The spring pulls by the angle off rest (offset / length); capped so a step stays stable.
			float spring = Mathf.Min(stiffness / (mass * length), 1f / (dt * dt));
			for (int s = 0; s < loop; s++)
			{
				Vector3 pos = tip + globalPos;
				Vector3 swing = (tip - prevTip - rootStep) * energyDecay;
				// Quadratic air drag: airFriction / mass * speed * velocity.
				swing /= 1f + airFriction / mass * swing.magnitude;
				Vector3 velocity = Vector3.Scale(rootStep + swing, velocityScale);
				Vector3 accel = Vector3.down * gravity + force / mass + (restTip - pos) * spring;
				Vector3 next = pos + velocity + accel * (dt * dt);

				bool hit = false;
				for (int k = 0; k < 2; k++)
				{
					next = constrain(next, rotAxis, maxRotAngle, boneAxis);
					hit |= collide(ref next, globalColliders);
					hit |= collide(ref next, localColliders);
					if (selfCollision)
					{
						hit |= collideBones(ref next, bones, globalPos);
					}
				}
				next = constrain(next, rotAxis, maxRotAngle, boneAxis);

				prevTip = tip;
				tip = next - globalPos;
				if (hit && colliderFriction)
				{
					prevTip = Vector3.Lerp(tip, prevTip, COLLIDER_FRICTION);
				}
			}
			pointAt(tip + globalPos, boneAxis);
		}

		/// <summary>
		/// After DoUpdate: sets the tween for the frames before the next step. trsPrevPos is the
		/// root's motion over the steps just run (zero unless highStiffnessTweenFix); it is taken out
		/// of the prediction, since smoothUpdate adds the root's motion as it happens.
		/// </summary>
		public void preSmoothUpdate(Vector3 rotAxis, float maxRotAngle, Vector3 boneAxis, Vector3 velocityScale,
			Vector3 globalPos, Vector3 trsPrevPos)
		{
			tweenFrom = tip;
			tweenTo = tip + Vector3.Scale(tip - prevTip, velocityScale) - trsPrevPos / stepCount;
		}

		/// <summary>
		/// A frame with no step, smoothTweening on: t in [0, 1) is the share of the next step
		/// already passed; trsPrevPos is the root's motion since the last step.
		/// </summary>
		public void smoothUpdate(Vector3 rotAxis, float maxRotAngle, Vector3 boneAxis, Vector3 globalPos,
			Vector3 velocityScale, Vector3 trsPrevPos, float t)
		{
			if (!started || length < 1e-5f)
			{
				return;
			}
			transform.localRotation = restLocalRotation;
			Vector3 target = Vector3.Lerp(tweenFrom, tweenTo, t) + globalPos + trsPrevPos;
			pointAt(constrain(target, rotAxis, maxRotAngle, boneAxis), boneAxis);
		}

		/// <summary>
		/// A frame with no step, smoothTweening off: points again at the last solved tip, as the
		/// parent may have moved.
		/// </summary>
		public void simpleUpdate(Vector3 rotAxis, float maxRotAngle, Vector3 boneAxis, Vector3 globalPos,
			Vector3 velocityScale)
		{
			if (!started || length < 1e-5f)
			{
				return;
			}
			transform.localRotation = restLocalRotation;
			pointAt(constrain(tip + globalPos, rotAxis, maxRotAngle, boneAxis), boneAxis);
		}

		/// <summary>
		/// The world tip nearest target at the bone's length. A non-zero rotAxis (world) makes the
		/// bone a hinge turning about it only; the turn from rest is capped at maxRotAngle degrees.
		/// The transform must be at its rest rotation.
		/// </summary>
		private Vector3 constrain(Vector3 target, Vector3 rotAxis, float maxRotAngle, Vector3 boneAxis)
		{
			Vector3 root = transform.position;
			Vector3 rest = transform.TransformDirection(boneAxis);
			Vector3 from = Vector3.ProjectOnPlane(rest, rotAxis);
			Vector3 to = Vector3.ProjectOnPlane(target - root, rotAxis);
			Quaternion turn = Vector3.Angle(from, to) > maxRotAngle
				? Quaternion.AngleAxis(maxRotAngle, Vector3.Cross(from, to))
				: Quaternion.FromToRotation(from, to);
			return root + (turn * rest).normalized * length;
		}

		/// <summary>
		/// Turns the transform (at rest) so boneAxis points at the world position.
		/// </summary>
		private void pointAt(Vector3 position, Vector3 boneAxis)
		{
			Vector3 rest = transform.TransformDirection(boneAxis);
			transform.rotation = Quaternion.FromToRotation(rest, position - transform.position) * transform.rotation;
		}

		/// <summary>
		/// Pushes the world tip out of each live collider by the bone's radius. Terrain is taken as
		/// flat at its transform's height.
		/// </summary>
		private bool collide(ref Vector3 pos, List<PhysicalBoneCollider> colliders)
		{
			bool hit = false;
			if (colliders == null)
			{
				return hit;
			}
			foreach (PhysicalBoneCollider c in colliders)
			{
				if (c == null || c.collider == null || !c.enabled || !c.isActiveAndEnabled)
				{
					continue;
				}
				if (c.colliderType == PhysicalBoneCollider.ColliderTypes.Sphere)
				{
					hit |= pushOut(ref pos, c.position, c.radius + radius);
				}
				else if (c.colliderType == PhysicalBoneCollider.ColliderTypes.Capsule)
				{
					// In the collider's frame the capsule's segment runs along z, centered.
					float half = c.length / 2;
					Vector3 local = c.transformInverse(pos);
					hit |= pushOut(ref pos, c.transform(new Vector3(0, 0, Mathf.Clamp(local.z, -half, half))), c.radius + radius);
				}
				else if (c.colliderType == PhysicalBoneCollider.ColliderTypes.Box)
				{
					// Out through the nearest face of the box grown by the radius.
					Vector3 local = c.transformInverse(pos);
					Vector3 reach = new Vector3(Mathf.Abs(c.halfSize.x), Mathf.Abs(c.halfSize.y), Mathf.Abs(c.halfSize.z)) + Vector3.one * radius;
					Vector3 depthIn = new Vector3(reach.x - Mathf.Abs(local.x), reach.y - Mathf.Abs(local.y), reach.z - Mathf.Abs(local.z));
					if (depthIn.x > 0 && depthIn.y > 0 && depthIn.z > 0)
					{
						if (depthIn.x <= depthIn.y && depthIn.x <= depthIn.z)
						{
							local.x = local.x < 0 ? -reach.x : reach.x;
						}
						else if (depthIn.y <= depthIn.z)
						{
							local.y = local.y < 0 ? -reach.y : reach.y;
						}
						else
						{
							local.z = local.z < 0 ? -reach.z : reach.z;
						}
						pos = c.transform(local);
						hit = true;
					}
				}
				else if (pos.y < c.position.y + radius)
				{
					pos.y = c.position.y + radius;
					hit = true;
				}
			}
			return hit;
		}

		/// <summary>
		/// Self collision: tips of other bones at the same depth (e.g. neighbouring skirt strands).
		/// </summary>
		private bool collideBones(ref Vector3 pos, PhysicalBoneBase[] bones, Vector3 globalPos)
		{
			bool hit = false;
			foreach (PhysicalBoneBase bone in bones)
			{
				if (bone != null && bone.index != index && bone.depth == depth && bone.started)
				{
					hit |= pushOut(ref pos, bone.tip + globalPos, bone.radius + radius);
				}
			}
			return hit;
		}

		private static bool pushOut(ref Vector3 pos, Vector3 center, float distance)
		{
			Vector3 offset = pos - center;
			if (offset.sqrMagnitude >= distance * distance)
			{
				return false;
			}
			pos = center + offset.normalized * distance;
			return true;
		}
	}
}
