/*
 * Simulates a tree of bones under this component's transform. Setup walks the hierarchy
 * depth-first and creates one PhysicalBoneBase for each transform that has children, filling
 * parallel arrays at the same index; Initialize or Start must run it before any update. DoUpdate
 * first updates the enabled local colliders, then steps each unfrozen bone with the global
 * settings plus its per-bone overrides. With smoothTweening on, DoUpdate also prepares the next
 * frame's tween and records bone positions. DoSimpleUpdate only advances that tweening, using the
 * offset from the recorded positions.
 */
using UnityEngine;
using System.Collections.Generic;




namespace MelroNex
{
    [ExecuteInEditMode]
    public class PhysicalBone : MonoBehaviour
    {
        /// <summary>
        /// Upper bound on simulated bones; setupBone throws once this many exist and another
        /// transform with children is reached.
        /// </summary>
        private const int MAX_BONE_COUNT = 500;
        // cache for optimization
        private PhysicalBoneBase[] softBones = new PhysicalBoneBase[MAX_BONE_COUNT];
        /// <summary>
        /// boneTransform, boneAttribute, prevBonePos and softBones share one index, assigned in
        /// depth-first order by setupBone, so index 0 is the bone of this component's own transform
        /// whenever it has children.
        /// </summary>
        [SerializeField]
        private Transform[] boneTransform = new Transform[MAX_BONE_COUNT];
        /// <summary>
        /// Serialized, so per-bone overrides persist; setupBone creates a default BoneAttribute
        /// only where the slot at that index is still null.
        /// </summary>
        [SerializeField]
        private BoneAttribute[] boneAttribute = new BoneAttribute[MAX_BONE_COUNT];
        /// <summary>
        /// World position of each bone's transform when last recorded, at setup and after smoothing
        /// in DoUpdate; its difference to the current position is the tween offset.
        /// </summary>
        private Vector3[] prevBonePos = new Vector3[MAX_BONE_COUNT];

        private int boneCount = 0;

        /*bone global attribute*/
        public bool highStiffnessTweenFix = false;
        public Vector3 globalVelocityScale = new Vector3(1f, 1f, 1f);
        public float gravity = 9.8f;
        public float mass = 1f;
        public bool smoothTweening = true;
        [Range(0f, 1f)]
        public float energyDecay = .99f;
        public float stiffness = 10f;
        public float airFriction = 5f;
        public float radius = .1f;
        public float radiusScale = 1f;
        public bool selfCollision = false;


        public bool rotationLimit = false;
        public float maxRotationAngle = 180f;
        public Vector3 rotationAxis = new Vector3(0f, 0f, 0f);
        /// <summary>
        /// Unit direction passed to every bone as its axis; DoUpdate recomputes it from boneAxis
        /// only when boneAxis differs from prevBoneAxis.
        /// </summary>
        public Vector3 boneAxisValue = new Vector3(0f, 1f, 0f);
        public AxisEnum boneAxis = AxisEnum.y;

        /// <summary>
        /// Last axis applied to boneAxisValue; starting at y matches the default up vector.
        /// </summary>
        public AxisEnum prevBoneAxis = AxisEnum.y;
        /// <summary>
        /// collider attribute.
        /// </summary>
        /// 
        public bool useGlobalColliders = true;
        public bool colliderFriction = true;
        /// <summary>
        /// Local colliders for individual skinned mesh. Global colliders in the same scene is shared
        /// </summary>
        public List<PhysicalBoneCollider> localColliders = new List<PhysicalBoneCollider>();

        private Vector3 globalPos;
        /// <summary>
        /// Depth returned by setup; zero is what Initialize and Start test to decide whether to
        /// build. A root with no children leaves it at zero, so each later call walks the hierarchy
        /// again.
        /// </summary>
        private int maxDeep = 0;
        private int colliderCount = 0;
        /// <summary>
        /// setup bones and attributes
        /// </summary>
        /// 
        public void Initialize()
        {
            // boneCount is reset first so the walk refills the arrays from index 0.
            if (maxDeep == 0)
            {
                boneCount = 0;
                maxDeep = setupBone(this.transform, 0);
            }
        }

        void Start()
        {
            // Same guard as Initialize, so calling Initialize before Start keeps the bones from
            // being built twice.
            if (maxDeep == 0)
            {
                boneCount = 0;
                maxDeep = setupBone(this.transform, 0);
            }
        }
        /// <summary>
        /// Registers tf and its descendants and returns the greatest depth reached. For root, A and
        /// leaf in a line: root gets depth 1, A depth 2, the leaf adds no bone and returns 2, so
        /// the result is 2.
        /// </summary>
        private int setupBone(Transform tf, int deep)
        {
            // Transforms without children get no simulated bone; their positions only count toward
            // the parent's center.
            if (tf.childCount == 0)
            {
                return deep;
            }
            // Checked before a slot is written, so indexes stay inside the arrays.
            if (boneCount >= MAX_BONE_COUNT)
            {
                throw new UnityException("Warning: The bone count can't greater than " + MAX_BONE_COUNT + " :" + this.gameObject.name);
            }

            // Average world position of the children, handed to the bone as its center; two
            // children at y 1 and y 3 give y 2.
            Vector3 centerPos = new Vector3();
            for (int i = 0; i < tf.childCount; i++)
            {
                if (tf.GetChild(i) != null)
                {
                    centerPos += tf.GetChild(i).position;
                }
            }
            int     cldr_cnt = tf.childCount;

            if ( cldr_cnt == 0 )
            {
                centerPos = Vector3.zero;
                //bone num and deep num
                softBones[boneCount] = null;
                return deep;
            }

            centerPos /= cldr_cnt;
            deep++;
            boneTransform[boneCount] = tf;
            prevBonePos[boneCount] = tf.position;
            if (boneAttribute[boneCount] == null)
            {
                boneAttribute[boneCount] = new BoneAttribute();
            }
            // The bone receives the same BoneAttribute instance that the array holds.
            softBones[boneCount] = new PhysicalBoneBase(tf, boneAttribute[boneCount], centerPos, deep, boneCount);
            boneCount++;

            // Children are visited after this bone is stored, so parents get lower indexes than
            // their descendants.
            int underDeep = 0;

            for (int i = 0; i < tf.childCount; i++)
            {
                if (tf.GetChild(i) != null)
                {
                    int nextDeep = setupBone(tf.GetChild(i), deep);
                    if (nextDeep > underDeep)
                    {
                        underDeep = nextDeep;
                    }
                }
            }
            return underDeep;
        }

        /// <summary>
        /// call every frame
        /// </summary>
        public void DoSimpleUpdate(Vector3 globalPos, float dt)
        {
            // Tween-only step: resolves rotation limit and velocity scale per bone exactly as
            // DoUpdate does, then calls smoothUpdate or simpleUpdate without the bones' physics
            // step.
            this.globalPos = globalPos;
            Vector3 trsPrevPos = Vector3.zero;
            int prevPosCached = 0;
            for (int i = 0; i < boneCount; ++i)
            {

                //optimization
                if (softBones[i] == null)
                {
                    continue;
                }

                if (!boneAttribute[i].freezed)
                {
                    // Measured once from the first unfrozen bone and shared by all bones.
                    // prevBonePos is set with the bones and then written only by DoUpdate.
                    if (highStiffnessTweenFix && prevPosCached == 0)
                    {
                        trsPrevPos = boneTransform[i].position - prevBonePos[i];
                        prevPosCached = 1;
                    }

                    // A bone with its own rotationLimit uses its axis and angle, else the global
                    // limit applies if enabled, else a zero axis and 360 degrees are passed.
                    Vector3 localRotAxis = boneAttribute[i].rotationLimit ? boneAttribute[i].rotationAxis : rotationLimit ? rotationAxis : Vector3.zero;
                    float localMaxRotAngle = (boneAttribute[i].rotationLimit ? boneAttribute[i].maxRotationAngle : rotationLimit ? maxRotationAngle : 360f);
                    Vector3 localVelocityScale = (boneAttribute[i].useIndividualVelocityScale ? boneAttribute[i].velocityScale : globalVelocityScale);

                    if (smoothTweening)
                    {
                        // The axis is normalized in this component's local space and turned into
                        // world space; a zero axis stays zero.
                        softBones[i].smoothUpdate(
                            base.transform.TransformDirection(localRotAxis.normalized),
                            localMaxRotAngle,
                            boneAxisValue,
                            globalPos,
                            localVelocityScale,
                            trsPrevPos,
                            dt);
                    }
                    else
                    {
                        softBones[i].simpleUpdate(
                            base.transform.TransformDirection(localRotAxis.normalized),
                            localMaxRotAngle,
                            boneAxisValue,
                            globalPos,
                            localVelocityScale);
                    }
                }
            }
        }

        /// <summary>
        /// call every frame
        /// </summary>
        /// <param name="force">External force. skinned mesh is updated if the collider is moved</param>
        public void DoUpdate(Vector3 force, List<PhysicalBoneCollider> globalColliders, float loop, Vector3 globalPos, float dt)
        {
            //collider first
            foreach (var collider in localColliders)
            {
                if (collider != null)
                {
                    if (collider.isActiveAndEnabled)
                    {
                        // Colliders are updated before the bones so bone collision sees their
                        // current state.
                        collider.DoUpdate();
                    }
                }
            }
            //bones
            this.globalPos = globalPos;
            //
            if (boneAxis != prevBoneAxis)
            {
                // Maps each axis value to its unit vector, for example yReverse to (0, -1, 0).
                if (boneAxis == AxisEnum.x)
                {
                    boneAxisValue = Vector3.right;
                }
                else if (boneAxis == AxisEnum.xReverse)
                {
                    boneAxisValue = Vector3.left;
                }
                else if (boneAxis == AxisEnum.y)
                {
                    boneAxisValue = Vector3.up;
                }
                else if (boneAxis == AxisEnum.yReverse)
                {
                    boneAxisValue = Vector3.down;
                }
                else if (boneAxis == AxisEnum.z)
                {
                    boneAxisValue = Vector3.forward;
                }
                else if (boneAxis == AxisEnum.zReverse)
                {
                    boneAxisValue = Vector3.back;
                }

                prevBoneAxis = boneAxis;
            }

            for (int i = 0; i < boneCount; ++i)
            {

                //optimization
                if (softBones[i] == null)
                {
                    continue;
                }
                if (!boneAttribute[i].freezed)
                {
                    Vector3 localRotAxis = boneAttribute[i].rotationLimit ? boneAttribute[i].rotationAxis : rotationLimit ? rotationAxis : Vector3.zero;
                    float localMaxRotAngle = (boneAttribute[i].rotationLimit ? boneAttribute[i].maxRotationAngle : rotationLimit ? maxRotationAngle : 360f);
                    Vector3 localVelocityScale = (boneAttribute[i].useIndividualVelocityScale ? boneAttribute[i].velocityScale : globalVelocityScale);

                    // Global mass, stiffness, friction and radius are passed as they are; the
                    // global collider list is passed only when useGlobalColliders is set,
                    // otherwise null. The position argument after globalPos is that of the bone at
                    // index 0, the root of the tree.
                    softBones[i].DoUpdate(
                        gravity,
                        energyDecay,
                        mass,
                        stiffness,
                        airFriction,
                        radius,
                        radiusScale,
                        base.transform.TransformDirection(localRotAxis.normalized),
                        localMaxRotAngle,
                        boneAxisValue,
                        force,
                        localVelocityScale,
                        selfCollision,
                        softBones,
                        colliderFriction,
                        useGlobalColliders ? globalColliders : null,
                        localColliders,
                        loop,
                        globalPos,
                        softBones[0].transform.position,
                        dt
                        );
                }
            }
            // After the physics step, each unfrozen bone prepares its tween using the offset
            // measured from the first unfrozen bone.
            if (smoothTweening)
            {
                // Tween smoothing at next frame. (client maybe move bone transform after update.)
                Vector3 trsPrevPos = Vector3.zero;
                int prevPosCached = 0;
                for (int i = 0; i < boneCount; ++i)
                {
                    //optimization
                    if (softBones[i] == null)
                    {
                        continue;
                    }

                    if (!boneAttribute[i].freezed)
                    {
                        if (highStiffnessTweenFix && prevPosCached == 0)
                        {
                            trsPrevPos = boneTransform[i].position - prevBonePos[i];
                            prevPosCached = 1;
                        }

                        Vector3 localRotAxis = boneAttribute[i].rotationLimit ? boneAttribute[i].rotationAxis : rotationLimit ? rotationAxis : Vector3.zero;
                        float localMaxRotAngle = (boneAttribute[i].rotationLimit ? boneAttribute[i].maxRotationAngle : rotationLimit ? maxRotationAngle : 360f);
                        Vector3 localVelocityScale = (boneAttribute[i].useIndividualVelocityScale ? boneAttribute[i].velocityScale : globalVelocityScale);

                        softBones[i].preSmoothUpdate(
                            base.transform.TransformDirection(localRotAxis.normalized),
                            localMaxRotAngle,
                            boneAxisValue,
                            localVelocityScale,
                            globalPos,
                            trsPrevPos);
                    }
                }
                // Stored for every bone, frozen ones included, and also while the fix is off, so next
                // frame's offset covers one frame of movement.
                for (int ii = 0; ii < boneCount; ++ii)
                {
                    prevBonePos[ii] = boneTransform[ii].position;
                }
            }
        }

        /// <summary>
        /// Replaces the attribute of the first bone whose transform name matches and returns true.
        /// The search stops at the first empty slot, so only set-up bones are found; a null attr or
        /// no match returns false, and with duplicate names only the first in depth-first order
        /// changes.
        /// </summary>
        public bool setBoneAttribute(string boneName, BoneAttribute attr)
        {
            if (attr == null)
            {
                return false;
            }
            for (int i = 0; i < boneTransform.Length; i++)
            {
                if (boneTransform[i] == null)
                {
                    return false;
                }
                if (boneTransform[i].name == boneName)
                {
                    boneAttribute[i] = attr;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the stored instance itself, so changing its fields, such as freezed, affects the
        /// next update; null when no set-up bone has that name.
        /// </summary>
        public BoneAttribute getBoneAttribute(string boneName)
        {
            for (int i = 0; i < boneTransform.Length; i++)
            {
                if (boneTransform[i] == null)
                {
                    return null;
                }
                if (boneTransform[i].name == boneName)
                {
                    return boneAttribute[i];
                }
            }
            return null;
        }

        /// <summary>
        /// A collider added twice stays in the list twice and is updated twice per DoUpdate.
        /// </summary>
        public void addLocalCollider(PhysicalBoneCollider collider)
        {
            localColliders.Add(collider);
        }
        public void removeLocalCollider(PhysicalBoneCollider collider)
        {
            localColliders.Remove(collider);
        }
    }
}
