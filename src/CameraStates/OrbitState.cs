/*
 * Turntable camera. Enter saves the field of view, narrows it to 30 and places the rig at a fixed
 * offset from the target. Each LatePlay turns the rig by speed degrees around the target's
 * vertical axis and aims it just above the target. Exit restores the saved field of view.
 */
using UnityEngine;

namespace CameraStates
{
    public class OrbitState : BaseState
    {
        private const float FOV = 30f;
        
        public Vector3 initialPosition = new Vector3(5, 1.5f, 5);
        public Vector3 focusPositionOffset = new Vector3(0, 1f, 0);

        public float speed = 1f;
        
        private float initialFOV;
        
        public override void Enter()
        {
            base.Enter();
            initialFOV = cam.fieldOfView;
            cam.fieldOfView = FOV;
            transform.position = target.position +  initialPosition;
        }

        public override void Exit()
        {
            base.Exit();
            cam.fieldOfView = initialFOV;
        }
        
        public override void LatePlay()
        {
            transform.RotateAround(target.position, Vector3.up, speed);
            transform.LookAt(target.transform.position + focusPositionOffset);
        }
    }
}
