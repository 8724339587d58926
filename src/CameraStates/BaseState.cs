/*
 * Base for camera states. On Awake it finds the Animator and Camera among its children and the
 * CameraController on the same object, and it passes that controller's target and current pose on
 * to subclasses.
 */
using UnityEngine;

namespace CameraStates
{
    public class BaseState : State
    {
        protected CameraController cameraController;
        protected Camera cam;
        protected Animator anim;
        
        protected Transform target => cameraController.target;
        protected Pose currentPose => cameraController.currentPose;

        private void Awake()
        {
            anim = GetComponentInChildren<Animator>();
            cameraController = GetComponent<CameraController>();
            cam = GetComponentInChildren<Camera>();
        }
        
        public override void Enter()
        {
            base.Enter();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
