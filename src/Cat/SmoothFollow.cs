/*
 * Each LateUpdate places the camera distance units behind the target's yaw and height units above
 * it, easing yaw and height separately by their damping times the frame time, then aims at the
 * target. Nothing moves while no target is set.
 */
using UnityEngine;

namespace Cat
{
	public class SmoothFollow : MonoBehaviour
	{
		[SerializeField]
		private Transform target;
		[SerializeField]
		private float rotationDamping;
		[SerializeField]
		private float heightDamping;
		[SerializeField]
		private float distance = 10.0f;
		[SerializeField]
		private float height = 5.0f;

		void Start()
		{
		}

		void LateUpdate()
		{
			if( !target ) return;

			var wantedRotationAngle = target.eulerAngles.y;
			var wantedHeight = target.position.y + height;

			var currentRotationAngle = transform.eulerAngles.y;
			var currentHeight = transform.position.y;

			// LerpAngle takes the short way round, so 350° toward 10° passes through 0°.
			currentRotationAngle = Mathf.LerpAngle( currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime );
			currentHeight = Mathf.Lerp( currentHeight, wantedHeight, heightDamping * Time.deltaTime );

			var currentRotation = Quaternion.Euler( 0.0f, currentRotationAngle, 0.0f );

			transform.position = target.position;
			transform.position -= currentRotation * Vector3.forward * distance;
			transform.position = new Vector3( transform.position.x, currentHeight, transform.position.z );

			transform.LookAt( target );
		}
	}
}
