/*
 * Adds overspeed coins at ten per second while speed is at or above the configured minimum. Value
 * rounds the running float up, so 0.3 reads as 1, and Reset sets it back to zero.
 */
using UnityEngine;

public class OverspeedCoinsSystem
{
    public static float value;
    public static int Value { get { return Mathf.CeilToInt(value); } }

    public static bool CanApply(float speed)
    {
        if (speed >= SingletonScriptableObject<Config>.Instance.rulesData.minimumSpeedForOverspeed)
            return true;
        else
            return false;
    }

    public static void Apply()
    {
        value += Time.deltaTime * 10f;
    }

    public static void Reset()
    {
        value = 0;
    }
}
