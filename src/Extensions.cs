/*
 * Small extension helpers: float clamping through Mathf, an enum's underlying integer, and
 * stopping a Rigidbody by zeroing both velocities.
 */
using System;
using UnityEngine;

public static class Extensions
{
    public static float Clamp(this float value, float min, float max)
    {
        return Mathf.Clamp(value, min, max);
    }

    public static int ToInt(this Enum value)
    {
        // Convert.ToInt32 throws OverflowException for enum values outside the int range.
        return Convert.ToInt32(value);
    }

    public static void Reset(this Rigidbody rb)
    {
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
    }
}
