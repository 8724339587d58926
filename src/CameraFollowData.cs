/*
 * Holds serializable camera follow settings: damping for height and yaw, and the height above and
 * distance behind the target.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraFollowData
{
    public float heightDamping;
    public float rotationDamping;
    public float height;
    public float distance;

    public CameraFollowData(float heightDamping, float rotationDamping, float height, float distance)
    {
        this.heightDamping = heightDamping;
        this.rotationDamping = rotationDamping;
        this.height = height;
        this.distance = distance;
    }
}
