/*
 * Chase camera. Each Play call eases a roll angle from the target rigidbody's sideways velocity
 * and widens the field of view as speed rises. LatePlay then places this rig behind the target and
 * pulls the child camera closer when solid geometry lies between them. Enter picks the follow
 * preset from the camera mode setting and may override its height and distance from the target's
 * CameraTargetData. It also records the camera's local distance as the distance to use when
 * nothing is in the way. The wall check casts from the rig back toward the camera and smooths the
 * camera's local distance toward the nearest solid hit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CameraStates
{
    public class FollowState : BaseState
    {
        /// <summary>
        /// Settings read by FollowTarget, set on Enter to one of the two presets or to a
        /// Racing-mode copy of one.
        /// </summary>
        public CameraFollowData currentCameraFollowData;
        
        [Header("Evade")] 
        public float clipMoveTime;
        public float returnTime;
        /// <summary>
        /// True while the last wall check found a blocking hit.
        /// </summary>
        public bool protecting { get; private set; }
        
        [Header("Follow")]
        public CameraFollowData thirdPersonCameraFollowData = new CameraFollowData(5f, 3f, 2f, 6.5f);
        public CameraFollowData rcCameraFollowData = new CameraFollowData(1f, 1f, 5f, 10f);
        public float heightOffset = 0.75f;
        
        public float minimumFOV = 40f;
        public float maximumFOV = 60f;
        public float maximumTilt = 15f;
     
        /// <summary>
        /// Length of the camera's local offset, captured on Enter; it is the cast length and the
        /// upper bound for the pulled-in distance.
        /// </summary>
        private float initialDistance;
        private float currentDistance;
        /// <summary>
        /// SmoothDamp velocity, carried between frames.
        /// </summary>
        private float moveVelocity;
        private float tiltAngle;
        private Rigidbody targetRB;
        private Ray ray;
        private RaycastHit[] rayCastHits;
     
        public float sphereCastRadius = 0.1f;
        public float closestDistance = 0.5f;
        /// <summary>
        /// Colliders whose attached rigidbody has this tag are ignored by the wall check.
        /// </summary>
        public string dontClipTag = "Player";
        private RayHitComparer rayHitComparer = new RayHitComparer();
        
        public override void Enter()
        {
            base.Enter();
            
            // This must run before SetCameraTargetData, which replaces the chosen preset with a
            // copy that carries the vehicle's distance and height.
            SetCameraFollowData();
            
            // Play reads this rigidbody's velocity every frame, so the target is expected to carry
            // a Rigidbody.
            targetRB = target.GetComponent<Rigidbody>();
            SetCameraTargetData(target.GetComponent<CameraTargetData>());
            transform.position = target.position;
            // The camera's current local offset length becomes the distance used when nothing
            // blocks the view.
            initialDistance = cam.transform.localPosition.magnitude;
            currentDistance = initialDistance;
        }

        public override void Play()
        {
            // Sideways speed in the target's local space is doubled, clamped to ±maximumTilt and
            // eased in at rate 5 per second. For example, 4 m/s to the right gives a wanted tilt
            // of 8 degrees.
            tiltAngle = Mathf.Lerp(tiltAngle, Mathf.Clamp(target.InverseTransformDirection(targetRB.velocity).x * 2, -maximumTilt, maximumTilt), Time.deltaTime * 5);
            // Speed in m/s times 3.6 is km/h, so 0 km/h maps to minimumFOV and 200 km/h or more
            // maps to maximumFOV. With the defaults, 100 km/h gives 50.
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, Mathf.Lerp(minimumFOV, maximumFOV, (targetRB.velocity.magnitude * 3.6f) / 200f), Time.deltaTime * 5);
        }

        public override void LatePlay()
        {
            // Following must come first, because the wall check casts from the pose that
            // FollowTarget has just set.
            FollowTarget();
            ProtectFromWallClip();
        }
        
        private void FollowTarget()
        {
            var wantedRotationAngle = target.eulerAngles.y;
            var wantedHeight = target.position.y + currentCameraFollowData.height;
     
            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;
     
            // Yaw and height each ease toward the target using their own damping times deltaTime,
            // so the rig trails the target through turns and climbs. LerpAngle takes the short way
            // across 0/360.
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, currentCameraFollowData.rotationDamping * Time.deltaTime);
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, currentCameraFollowData.heightDamping * Time.deltaTime);
     
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
     
            // Horizontal placement is exact: the rig sits the full distance behind the target
            // along the damped yaw. Only the height comes from the damped value.
            transform.position = target.position;
            transform.position -= currentRotation * (Vector3.forward * currentCameraFollowData.distance);
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
     
            // Aims heightOffset above the target's pivot.
            transform.LookAt(new Vector3(target.position.x, target.position.y + heightOffset, target.position.z));
            // Roll comes from Play's tiltAngle, limited here to ±10 degrees even when maximumTilt
            // is larger.
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.Clamp(tiltAngle, -10, 10));
        }
        private void ProtectFromWallClip()
        {
            // The target starts at the full distance, meaning no obstruction.
            var targetDistance = this.initialDistance;
            // The cast starts one sphere radius ahead of the rig and runs backward along the
            // camera's axis.
            ray.origin = transform.position + transform.forward * sphereCastRadius;
     
            ray.direction = -transform.forward;
            var cols = Physics.OverlapSphere(ray.origin, sphereCastRadius);
     
            var initialIntersect = false;
            var hitSomething = false;
     
            for (var i=0; i<cols.Length; i++)
            {
                // Trigger colliders, and colliders on rigidbodies tagged dontClipTag, do not count
                // as an overlap.
                if ((!cols[i].isTrigger) &&
                    !(cols[i].attachedRigidbody != null && cols[i].attachedRigidbody.CompareTag(this.dontClipTag)))
                {
                    initialIntersect = true;
                    break;
                }
            }
     
            // If the start sphere already overlaps a solid collider, a thin ray is used instead,
            // starting one further radius forward and shortened by that radius.
            if (initialIntersect)
            {
                ray.origin += transform.forward * sphereCastRadius;
     
                rayCastHits = Physics.RaycastAll(ray, this.initialDistance - sphereCastRadius);
            }
            else
            {
                rayCastHits = Physics.SphereCastAll(ray, sphereCastRadius, this.initialDistance + sphereCastRadius);
            }
     
            // Hits are ordered nearest first.
            Array.Sort(rayCastHits, rayHitComparer);
     
            var nearest = Mathf.Infinity;
     
            for (var i=0; i<rayCastHits.Length; i++)
            {
                if (rayCastHits[i].distance < nearest && (!rayCastHits[i].collider.isTrigger) &&
                    !(rayCastHits[i].collider.attachedRigidbody != null && rayCastHits[i].collider.attachedRigidbody.CompareTag(this.dontClipTag)))
                {
                    nearest = rayCastHits[i].distance;
                    // The hit point's depth along the rig's local z becomes the target distance.
                    // For example, a hit 3 units behind the rig has a local z of -3, which gives a
                    // targetDistance of 3.
                    targetDistance = -transform.InverseTransformPoint(rayCastHits[i].point).z;
                    hitSomething = true;
                }
            }
            
            protecting = hitSomething;
     
            // The camera moves in with clipMoveTime and back out with returnTime. The result is
            // then clamped to at least closestDistance (0.5).
            currentDistance = Mathf.SmoothDamp(currentDistance, targetDistance, ref moveVelocity, currentDistance > targetDistance ? clipMoveTime : returnTime);
            currentDistance = Mathf.Clamp(currentDistance, closestDistance, initialDistance);
            // The camera sits on the rig's backward axis at the clamped distance.
            cam.transform.localPosition = -Vector3.forward * currentDistance;
        }

        private void SetCameraTargetData(CameraTargetData cameraTargetData)
        {
            // Per-vehicle distance and height apply only in Racing mode. They go into a copy, so the
            // preset stays as it is for later entries.
            if (cameraTargetData != null && Config.settingsData.cameraMode == CameraMode.Racing)
            {
                currentCameraFollowData = new CameraFollowData(currentCameraFollowData.heightDamping, currentCameraFollowData.rotationDamping, cameraTargetData.height, cameraTargetData.distance);
            }
        }

        private void SetCameraFollowData()
        {
            // Camera modes other than Racing and RC leave currentCameraFollowData unchanged.
            switch (Config.settingsData.cameraMode)
            {
                case CameraMode.Racing: currentCameraFollowData = thirdPersonCameraFollowData; break;
                case CameraMode.RC: currentCameraFollowData = rcCameraFollowData; break;
            }
        }
        
        /// <summary>
        /// Non-generic comparer for Array.Sort that orders boxed RaycastHits by distance, smallest
        /// first.
        /// </summary>
        private class RayHitComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                return ((RaycastHit)x).distance.CompareTo(((RaycastHit)y).distance);
            }            
        }
    }
}
