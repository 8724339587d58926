/*
 * Switches a camera between state-machine states, storing the pose or target each state needs
 * before the switch. MoveTo first puts the camera in a static state at its current pose, then uses
 * DOTween to animate it to the requested pose and runs the movement's callback when the move
 * finishes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class CameraController : StateMachine
{
    public Transform target;

    public Pose currentPose;

    private static CameraController instance;

    /// <summary>
    /// Found by scene search on first access and then cached; if none exists, the next access
    /// searches again.
    /// </summary>
    public static CameraController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CameraController>();
            }
            return instance;
        }
    }

    public void ToStaticState(Pose pose)
    {
        currentPose = pose;
        ChangeState<CameraStates.StaticState>();
    }

    public void ToStaticState(Transform target)
    {
        currentPose = new Pose(target);
        ChangeState<CameraStates.StaticState>();
    }

    public void ToOrbitState(Transform target)
    {
        this.target = target;
        ChangeState<CameraStates.OrbitState>();
    }

    public void ToTouchState(Transform target)
    {
        this.target = target;
        ChangeState<CameraStates.TouchState>();
    }

    public void ToFollowState(Transform target)
    {
        this.target = target;
        ChangeState<CameraStates.FollowState>();
    }

    public void MoveTo(CameraMovement cameraMovement)
    {
        // The current transform becomes the static pose, replacing any earlier one, before the
        // tweens start.
        currentPose = new Pose(transform);
        ChangeState<CameraStates.StaticState>();

        // Rotation and position share the same time and ease, so they finish together; only the
        // position tween carries the completion callback.
        transform.DORotate(cameraMovement.pose.rotation, cameraMovement.time).SetEase(cameraMovement.ease);
        transform.DOMove(cameraMovement.pose.position, cameraMovement.time).SetEase(cameraMovement.ease)
            .OnComplete(() => { cameraMovement.onComplete?.Invoke(); });
    }
}
