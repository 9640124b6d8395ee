// Stand-in for the RAIN AI plug-in's motor (RAIN.Motion): turns the AI body about its up axis
// toward a face target at a set speed.
using System;
using RAIN.Core;
using UnityEngine;

namespace RAIN.Motion
{
    [Serializable]
    public class Motor
    {
        public Vector3? FaceTarget;
        /// <summary>Degrees per second.</summary>
        public float RotationSpeed = 180f;
        /// <summary>Degrees off the target that still count as facing it.</summary>
        public float FaceAngle = 5f;
        public AI AI;

        public bool IsFacingFaceTarget =>
            FaceTarget.HasValue && Vector3.Angle(Flat(AI.Body.transform.forward), ToTarget()) <= FaceAngle;

        /// <summary>Turns the body one frame toward the face target (yaw only).</summary>
        public void Move()
        {
            if (FaceTarget.HasValue && ToTarget().sqrMagnitude > 1e-6f)
            {
                Transform body = AI.Body.transform;
                body.rotation = Quaternion.RotateTowards(body.rotation, Quaternion.LookRotation(ToTarget()), RotationSpeed * AI.DeltaTime);
            }
        }

        private Vector3 ToTarget() { return Flat(FaceTarget.Value - AI.Body.transform.position); }

        private static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }
    }
}
