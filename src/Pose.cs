/*
 * A position plus Euler rotation that can be captured from a Transform.
 */
using UnityEngine;

[System.Serializable]
public class Pose
{
    public Vector3 position;
    public Vector3 rotation;

    public Pose() { }
    public Pose(Vector3 position, Vector3 rotation)
    {
        this.position = position;
        this.rotation = rotation;
    }
    /// <summary>
    /// Uses world-space position and rotation, storing the rotation as Euler angles in degrees.
    /// </summary>
    public Pose(Transform transform) : this(transform.position, transform.rotation.eulerAngles) { }
}
