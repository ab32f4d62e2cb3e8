/*
 * Mirrors a Unity sphere, capsule, box or terrain collider as world-space shape data: centre
 * position, axis rotation, radius, segment length, box half size and a bounding radius, PERadius.
 * Start caches the collider and its shape type, and throws for any other collider type. DoUpdate
 * is called from outside, once per frame by the bone manager. It recomputes the values from the
 * collider's current centre, size and lossy scale. transform and transformInverse move points
 * between world space and the shape's local frame using the rotation from the last DoUpdate, so
 * DoUpdate must run before they are used.
 */
using UnityEngine;

namespace MelroNex
{
	[ExecuteInEditMode]
	public class PhysicalBoneCollider : MonoBehaviour
	{
		public enum ColliderTypes {
			Sphere,
			Capsule,
			Box,
			Terrain,
		}
		
		/// <summary>
		/// Set in Start. It stays null when the object has no Collider, and DoUpdate then does
		/// nothing.
		/// </summary>
		[HideInInspector] public Collider collider;
		[HideInInspector] public PhysicMaterial material;
		[HideInInspector] public ColliderTypes colliderType;
		[HideInInspector] public Vector3 Offset = Vector3.zero;
		[HideInInspector] public Vector3 position = Vector3.zero;
		[HideInInspector] public float radius = 0.1f;
		[HideInInspector] public float length = 1f;
		[HideInInspector] public float maxLength;
		[HideInInspector] public Vector3 size = Vector3.zero;
		[HideInInspector] public Vector3 halfSize = Vector3.zero;
		/// <summary>
		/// Start clears this for an unsupported collider type, and DoUpdate skips all work while it
		/// is false.
		/// </summary>
		[HideInInspector] public bool enabled = true;
		
		private Quaternion rotation = Quaternion.identity;
		private Vector3 scale = Vector3.zero;

		private Vector3 prevPosition;
		private Quaternion prevRotation;
		private Vector3 prevScale;
		
		private SphereCollider sphCollider;
		private CapsuleCollider capCollider;
		[HideInInspector] public TerrainCollider terCollider;
		[HideInInspector] public BoxCollider boxCollider;
		
		/// <summary>
		/// Bounding radius around position. It is length plus radius for a capsule, the radius for
		/// a sphere, the half diagonal for a box and the size magnitude for terrain.
		/// </summary>
		[HideInInspector] public float PERadius = 0;
		
		void Start()
		{
			collider = GetComponent<Collider>();
			if (collider == null) {
				return;
			}
			material = collider.sharedMaterial;
			
			// Only exact types match, so a subclass of one of these colliders falls through to the
			// exception.
			if (collider.GetType() == typeof(SphereCollider)) {
				colliderType = ColliderTypes.Sphere;
				sphCollider = (SphereCollider)collider;
				radius = sphCollider.radius;
				Offset = sphCollider.center;
			} else if(collider.GetType() == typeof(CapsuleCollider)) {
				colliderType = ColliderTypes.Capsule;
				capCollider = (CapsuleCollider)collider;
				radius = capCollider.radius;
				Offset = capCollider.center;
			} else if(collider.GetType() == typeof(TerrainCollider)) {
				colliderType = ColliderTypes.Terrain;
				terCollider = (TerrainCollider)collider;
			} else if(collider.GetType() == typeof(BoxCollider)) {
				colliderType = ColliderTypes.Box;
				boxCollider = (BoxCollider)collider;
			} else {
				// Cleared before throwing so later DoUpdate calls skip this object.
				enabled = false;
				throw new UnityException("The bone collider just can use SphereCollider, CapsuleCollider, BoxCollider and TerrainCollider :" + collider.gameObject.name);
			}
		}
		
		public void DoUpdate()
		{
			// Absolute values keep a mirrored (negative) scale from giving a negative radius or
			// length.
			scale = base.transform.lossyScale;
			scale.x = Mathf.Abs(scale.x);
			scale.y = Mathf.Abs(scale.y);
			scale.z = Mathf.Abs(scale.z);
			
			if (enabled) {
				if (collider != null) {
					if (collider.GetType() == typeof(CapsuleCollider)) {
						colliderType = ColliderTypes.Capsule;
						capCollider = ((CapsuleCollider)(collider));
						
						Offset = capCollider.center;
						// The centre is scaled per axis here because TransformDirection below
						// applies only the rotation. The sum gives the world-space centre.
						Offset.x *= collider.transform.lossyScale.x; Offset.y *= collider.transform.lossyScale.y; Offset.z *= collider.transform.lossyScale.z;
						
						radius = capCollider.radius;
						length = capCollider.height;
						
						prevPosition = position;
						position = collider.transform.position + collider.transform.TransformDirection(Offset);
						
						// direction 0, 1 and 2 are the X, Y and Z axes. LookRotation maps local Z
						// onto that axis, so the segment runs along Z in the shape's frame.
						switch (capCollider.direction) {
							case 0 :
						        rotation = Quaternion.LookRotation (Vector3.right);
						        radius *= Mathf.Max(scale.y, scale.z);
						        // length becomes the distance between the two end-cap centres: the
						        // scaled height minus both caps. With height 2, radius 0.5 and
						        // unit scale this gives 2 - 1 = 1.
						        length = length * scale.x - radius * 2;
								break;
							case 1 :
						        rotation = Quaternion.LookRotation (Vector3.up);
						        radius *= Mathf.Max(scale.x, scale.z);
						        length = length * scale.y - radius * 2;
								break;
							case 2 :
						        rotation = Quaternion.LookRotation (Vector3.forward);
						        radius *= Mathf.Max(scale.y, scale.x);
						        length = length * scale.z - radius * 2;
								break;
							default : 
								rotation = Quaternion.identity;
								break;
						}
						
						// A capsule shorter than its two caps, such as height 0.5 with radius 0.5
						// (giving -0.5), is clamped to 0 and acts as a sphere.
						length = length < 0 ? 0 : length;
						
					    // Applying the collider's world rotation first makes local Z follow the
					    // capsule axis in world space.
					    rotation = collider.transform.rotation * rotation;
						
						PERadius = length + radius;
					}else if (collider.GetType() == typeof(SphereCollider)) {
						colliderType = ColliderTypes.Sphere;
						sphCollider = ((SphereCollider)(collider));
						
						Offset = sphCollider.center;
						Offset.x *= collider.transform.lossyScale.x; Offset.y *= collider.transform.lossyScale.y; Offset.z *= collider.transform.lossyScale.z;
						// The largest axis scale is used so the sphere still encloses a
						// non-uniformly scaled sphere.
						radius = sphCollider.radius * Mathf.Max(new float[]{scale.x, scale.y, scale.z});
						
						prevPosition = position;
						position = collider.transform.position + collider.transform.TransformDirection(Offset);
						
						PERadius = radius;
					}else if (collider.GetType() == typeof(BoxCollider)) {
						colliderType = ColliderTypes.Box;
						boxCollider = ((BoxCollider)(collider));
						
						Offset = boxCollider.center;
						Offset.x *= collider.transform.lossyScale.x; Offset.y *= collider.transform.lossyScale.y; Offset.z *= collider.transform.lossyScale.z;
						
						size = boxCollider.size;
						size.x *= collider.transform.lossyScale.x;
						size.y *= collider.transform.lossyScale.y;
						size.z *= collider.transform.lossyScale.z;
						halfSize = size / 2;
						
						// Half the box diagonal. For example, size (2,2,1) gives sqrt(9)/2 = 1.5.
						maxLength = Mathf.Sqrt(size.x * size.x + size.y * size.y + size.z * size.z) / 2;
						
						prevPosition = position;
						position = collider.transform.position + collider.transform.TransformDirection(Offset);
						
						rotation = collider.transform.rotation;
						
						PERadius = halfSize.magnitude;
					}else if (collider.GetType() == typeof(TerrainCollider)) {
						colliderType = ColliderTypes.Terrain;
						terCollider = ((TerrainCollider)(collider));
						// A terrain uses its transform origin, with no centre offset.
						position = collider.transform.position;
						
						PERadius = terCollider.terrainData.size.magnitude;
					}
					
					prevRotation = collider.transform.rotation;
					prevScale = collider.transform.lossyScale;
				}
			}
		}
		
		/// <summary>
		/// Returns the rotation set by the last capsule or box DoUpdate. Sphere and terrain updates
		/// leave it unchanged, and it is identity before any update.
		/// </summary>
		public Quaternion GetCylinderAxisRotation()
		{
			return rotation;
		}
		
		/// <summary>
		/// Subtracts the world centre, then undoes the rotation, so a capsule's segment lies on
		/// local Z. The centre is read from the current transform, not from the stored position.
		/// </summary>
		public Vector3 transformInverse (Vector3 point) {
		    return Quaternion.Inverse (rotation) * (point - collider.transform.position - collider.transform.TransformDirection(Offset));
		}

		/// <summary>
		/// Inverse of transformInverse: rotates a local point, then adds the collider's current
		/// world centre.
		/// </summary>
		public Vector3 transform (Vector3 point) {
		    return rotation * point + collider.transform.position + collider.transform.TransformDirection(Offset);
		}
	}
}
