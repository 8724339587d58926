/*
 * Drag-controlled orbit camera. Drag events from TouchPanelController add to yaw and pitch speeds.
 * Each Play call turns the rig around the target by those speeds, then reduces them with angular
 * drag so the spin coasts to a stop. Pitch motion that would cross the minXRotation to
 * maxXRotation band is stopped, and a change of drag direction damps both speeds sharply. Enter
 * and Exit swap in and then restore a 30-degree field of view.
 */
using UnityEngine;

namespace CameraStates
{
    public class TouchState : BaseState
    {
        private const float FOV = 30f;

        [Header("Settings")] 
        [SerializeField] private float angularDrag = 0.2f;
        [SerializeField] private float maxXRotation = 40f;
        [SerializeField] private float minXRotation = 5f;
        [SerializeField] private float baseSpeed = 3f;
        [SerializeField] private float maxSpeed = 5f;

        [Header("Current Values")]
        public float rotationYSpeed;
        public float rotationXSpeed;
        
        [Header("Position")]
        public Vector3 initialPosition = new Vector3(7, 1.5f, 7);
        public Vector3 focusPositionOffset = new Vector3(0, 0.1f, 0);
        
        private float initialFOV;
        private Direction currentDirection;
     
        public override void Enter()
        {
            base.Enter();
            initialFOV = cam.fieldOfView;
            cam.fieldOfView = FOV;
            transform.position = target.transform.position +  initialPosition;
            transform.LookAt(target.transform);
        }

        public override void Exit()
        {
            base.Exit();
            cam.fieldOfView = initialFOV;
        }

        public override void Play()
        {
            base.Play();
            ApplyXRotationConstraints();
            transform.RotateAround(target.transform.position, Vector3.up, rotationYSpeed);
            // Pitch turns about the rig's own right axis after the yaw step, tilting the view
            // toward or away from the target.
            transform.RotateAround(target.transform.position, transform.right, rotationXSpeed);
            transform.LookAt(target.transform.position + focusPositionOffset);
            
            ApplyAngularDrag(angularDrag);
        }

        public void OnDragEvent(TouchData touchData)
        {
            // The drag value is scaled by 1/1000 and by baseSpeed. For example, a clamped x of 200
            // with baseSpeed 3 adds 0.6 degrees per Play call. Yaw speed is capped at ±maxSpeed
            // and pitch speed at a third of that.
            rotationYSpeed += (touchData.ClampedValue.x / 1000f) * baseSpeed;
            rotationYSpeed = rotationYSpeed.Clamp(-maxSpeed, maxSpeed);
            
            rotationXSpeed -= (touchData.ClampedValue.y / 1000f) * baseSpeed;
            rotationXSpeed = rotationXSpeed.Clamp(-(maxSpeed / 3f), maxSpeed / 3f);

            if (touchData.Direction != currentDirection)
            {
                // A direction change removes 20 times the normal drag at once, which is 4 with the
                // default 0.2, nearly stopping the old motion.
                ApplyAngularDrag(angularDrag * 20f);
                currentDirection = touchData.Direction;
            }
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            TouchPanelController.DragEvent += OnDragEvent;
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            TouchPanelController.DragEvent -= OnDragEvent;
        }
        
        /// <summary>
        /// Moves each speed toward zero by drag and snaps it to zero instead of overshooting. For
        /// example, 0.3 with drag 0.2 becomes 0.1, then 0.
        /// </summary>
        private void ApplyAngularDrag(float drag)
        {
            rotationYSpeed = rotationYSpeed > drag ? rotationYSpeed - drag : 
                rotationYSpeed < -drag ? rotationYSpeed + drag : 0f;
            
            rotationXSpeed = rotationXSpeed > drag ? rotationXSpeed - drag : 
                rotationXSpeed < -drag ? rotationXSpeed + drag : 0f;
        }
        
        private void ApplyXRotationConstraints()
        {
            // Tests the angle the rig would reach, so only motion that would cross a limit is
            // stopped and motion back toward the range is still allowed.
            if (transform.rotation.eulerAngles.x + rotationXSpeed > maxXRotation && rotationXSpeed > 0)
            {
                rotationXSpeed = 0;
            }
            
            if (transform.rotation.eulerAngles.x + rotationXSpeed < minXRotation && rotationXSpeed < 0)
            {
                rotationXSpeed = 0;
            }
        }
    }
}
