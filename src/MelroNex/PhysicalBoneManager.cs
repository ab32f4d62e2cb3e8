/*
 * Runs the bone simulation after animation each frame. It first refreshes every active global
 * collider. It then counts how many fixed steps of 1/solveRate fit into the accumulated time. If
 * any are due, it builds one shared force from the constant force, a random share of randomForce
 * and optional wind, and passes it with the step count to each active bone root's DoUpdate.
 * Otherwise each root gets DoSimpleUpdate with the fraction of a step elapsed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelroNex
{
	/// <summary>
	/// Steps bone roots at a fixed rate set by solveRate, carrying leftover frame time to the next
	/// frame.
	/// </summary>
	public class PhysicalBoneManager : MonoBehaviour
	{
		private float time = 0;
		private float dt = 0;
		
		public List<PhysicalBone> boneRoots = new List<PhysicalBone>();
		public Vector3 force = Vector3.zero;
		public Vector3 randomForce = Vector3.zero;
		public bool receiveWind = true;
		public float windZoneScale = 1;
		public List<PhysicalBoneCollider> globalColliders = new List<PhysicalBoneCollider>();
		public int solveRate = 60;
		
		void Start()
		{
			time = 0;
		}
		
		void LateUpdate()
		{
			dt = 1.0f / solveRate;
			
			for (int i = 0; i < globalColliders.Count; i++) {
				PhysicalBoneCollider collider = globalColliders[i];
				if (collider && collider.isActiveAndEnabled) {
					collider.DoUpdate();
				}
			}
			
			time += Time.deltaTime;
			int solveCount = 0;
			solveCount = 0;
			// With solveRate 60, dt is about 0.0167. A frame of 0.04 s with no carry gives 2 steps
			// and leaves about 0.0067 for the next frame.
			while (time >= dt) {
				solveCount ++;
				time -= dt;
			}
			
			if (solveCount > 0) {
				// One random factor in 0 to 1 per frame scales randomForce, and every step of that
				// frame shares it.
				Vector3 f = force + Vector3.Lerp (Vector3.zero, randomForce, Random.Range (0f, 1f));
				
				if (receiveWind) {
					f += getWindZoneForce() * windZoneScale;
				}
				
				for (int i = 0; i < boneRoots.Count; i++) {
					PhysicalBone bone = boneRoots[i];
					if (bone != null) {
						if (bone.isActiveAndEnabled) {
							bone.DoUpdate(f, globalColliders, solveCount, this.transform.position, dt);
						}
					}
				}
			} else {
				for (int i = 0; i < boneRoots.Count; i++) {
					PhysicalBone bone = boneRoots[i];
					if (bone != null) {
						if (bone.isActiveAndEnabled) {
							// time is below dt here, so the fraction lies in 0 to 1.
							bone.DoSimpleUpdate(this.transform.position, time / dt);
						}
					}
				}
			}
		}
		
		public void addBoneRoot (PhysicalBone bone)
		{
			boneRoots.Add (bone);
		}
		
		public void removeBoneRoot (PhysicalBone bone)
		{
			boneRoots.Remove (bone);
		}
		
		public void addGlobalCollider (PhysicalBoneCollider collider)
		{
			globalColliders.Add (collider);
		}
		
		public void removeGlobalCollider (PhysicalBoneCollider collider)
		{
			globalColliders.Remove (collider);
		}
		
		Vector3 getWindZoneForce()
		{
			// Searches the scene for wind zones on every frame that has a step.
			PhysicalBoneWindZone[] winds = GameObject.FindObjectsOfType<PhysicalBoneWindZone>();
			
			if (winds.Length == 0) { return Vector3.zero; }
			
			Vector3 windForce = Vector3.zero;
			
			for (int i = 0; i < winds.Length; i++) {
				PhysicalBoneWindZone wind = winds[i];
				if (wind.isActiveAndEnabled) {
					windForce += wind.getWindForce(this.transform);
				}
			}
			
			return windForce;
		}

		public RangeAttribute attibute;
	}
}
