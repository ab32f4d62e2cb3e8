// Stand-in for Final IK's full-body biped IK (RootMotion.FinalIK): keeps the effector targets and weights; no solving.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
	public class FullBodyBipedIK : MonoBehaviour
	{
		public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
	}

	[Serializable]
	public class IKSolverFullBodyBiped
	{
		public IKEffector rightHandEffector = new IKEffector();
		public IKEffector leftHandEffector = new IKEffector();
		public IKEffector rightFootEffector = new IKEffector();
		public IKEffector leftFootEffector = new IKEffector();
	}

	[Serializable]
	public class IKEffector
	{
		public Transform target;
		public float positionWeight;
		public float rotationWeight;
	}
}
