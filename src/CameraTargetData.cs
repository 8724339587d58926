/*
 * Per-vehicle camera distance and height, which FollowState applies in Racing mode.
 */
using UnityEngine;

public class CameraTargetData : MonoBehaviour
{
    public float distance;
    public float height;

    public CameraTargetData(float distance, float height)
    {
        this.distance = distance;
        this.height = height;
    }
}
