/*
 * Produces a wind strength each frame from two randomly eased signals: a slow main signal and a
 * faster pulse. While useUnityWindZone is set and a Unity WindZone sits on the same object, the
 * settings are copied from it. getWindForce turns the strength into a vector. In directional mode
 * it points along this object's forward axis. Otherwise it points away from the zone, fading
 * linearly to zero at radius.
 */
using UnityEngine;

namespace MelroNex
{
	[ExecuteInEditMode]
	public class PhysicalBoneWindZone : MonoBehaviour
	{
		public WindZone windZone;
		
		public bool useUnityWindZone = true;
		public WindZoneMode windMode;
		public float windMain = 1;
		public float windTurbulence = 1;
		public float windPulseFrequency = 0.5f;
		public float windPulseMagnitude = 0.01f;
		public float radius = 20;
		
		private float prevRand1 = 0;
		private float prevRand2 = 0;
		private float rand1 = 0;
		private float rand2 = 0;
		private float forceTime1 = 1;
		private float forceTime2 = 0.1f;
		private float windForce = 0;
		
		private float forceTimer1 = 0;
		private float forceTimer2 = 0;
		
		void Start()
		{
			windZone = gameObject.GetComponent<WindZone>();
			if (windZone == null) {
				useUnityWindZone = false;
			}
			rand1 = Random.Range(0, 0.8f);
			rand2 = Random.Range(0, 1.0f);
		}
		
		void Update()
		{
			if(useUnityWindZone && windZone != null)
			{
				windMode = windZone.mode;
				windMain = windZone.windMain;
				windTurbulence = windZone.windTurbulence;
				windPulseFrequency = windZone.windPulseFrequency;
				windPulseMagnitude = windZone.windPulseMagnitude;
				radius = windZone.radius;
			}
			
			float force1 = 0;
			float force2 = 0;
			
			forceTimer1 += Time.deltaTime;
			forceTimer2 += Time.deltaTime;
			
			if (forceTimer1 < forceTime1) {
				// Eases toward the next random target over forceTime1 (1 s). The +0.2 keeps force1
				// in 0.2 to 1.0.
				force1 = Mathf.Lerp (prevRand1, rand1, forceTimer1 / forceTime1) + 0.2f;
			} else {
				force1 = rand1 + 0.2f;
				prevRand1 = rand1;
				rand1 = Random.Range(0, 0.8f);
				forceTimer1 = 0;
			}
			
			// The pulse period is forceTime2 / windPulseFrequency, for example 0.1 / 0.5 = 0.2 s
			// per new random target.
			if (forceTimer2 < forceTime2 / windPulseFrequency) {
				force2 = Mathf.Lerp (prevRand2, rand2, forceTimer2 * windPulseFrequency / forceTime2);
			} else {
				force2 = rand2;
				prevRand2 = rand2;
				rand2 = Random.Range(0, 1.0f);
				
				forceTimer2 = 0;
			}
			
			// The main term uses force1 squared (0.04 to 1) and the pulse term uses force2 cubed
			// (0 to 1). With windMain 1, force1 1 and force2 0, the strength is 20.
			windForce = force1 * force1 * windMain * 20 + 
				force2 * force2 * force2 * windMain * windTurbulence * 20 *
					windPulseMagnitude;
		}
		
		public Vector3 getWindForce(Transform target)
		{
			if (windMode == WindZoneMode.Directional) {
				return transform.forward * windForce;
			}
			
			float distance = Vector3.Distance(transform.position, target.position);
			
			if (distance > radius) {
				return Vector3.zero;
			}
			
			// The falloff is linear: a target at half the radius gets half the force.
			return (target.position - transform.position).normalized * windForce *
				(1.0f - distance / radius);
		}
	}
}
