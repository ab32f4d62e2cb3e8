/*
 * Per-bone settings that PhysicalBone stores and passes to each bone; freezed skips the bone's
 * update, and rotationLimit or useIndividualVelocityScale make this bone's axis, angle or velocity
 * scale replace the global values.
 */
using UnityEngine;

namespace MelroNex
{
    [System.Serializable]
    public class BoneAttribute
    {
        /// <summary>
        /// override global values
        /// </summary>
        public bool freezed = false;
        public bool useIndividualAttribute = false;
        public bool useIndividualVelocityScale = false;
        public bool useIndividualRadius = false;
        public Vector3 velocityScale = Vector3.one;
        public float mass = 1f;
        public float stiffness = 20f;
        public float airFriction = 5f;
        public float radius = 0.1f;
        public bool rotationLimit = false;
        public Vector3 rotationAxis = Vector3.zero;
        public float maxRotationAngle = 180f;
    }
}
