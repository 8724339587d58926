/*
 * Fixed-shot camera. Enter saves the field of view and far clip plane, sets them to 40 and 200,
 * and places the rig at the controller's current pose, whose rotation is stored as Euler angles.
 * Exit restores both values.
 */
using UnityEngine;

namespace CameraStates
{
    public class StaticState : BaseState
    {
        private float initialFOV;
        private float initialFCP;

        public override void Enter()
        {
            base.Enter();
            initialFOV = cam.fieldOfView;
            initialFCP = cam.farClipPlane;
            cam.fieldOfView = 40f;
            cam.farClipPlane = 200f;
            transform.position = currentPose.position;
            transform.rotation = Quaternion.Euler(currentPose.rotation);
        }

        public override void Exit()
        {
            base.Exit();
            cam.fieldOfView = initialFOV;
            cam.farClipPlane = initialFCP;
        }
    }
}
