/*
 * Drains energy in proportion to speed, because Lerp clamps its factor to 0..1: speed 30 drains at
 * half of consumptionRate, and speed 60 or more drains at the full rate.
 */
using UnityEngine;

public class EnergyConsumptionSystem
{
    public static bool CanApply(Stat energy)
    {
        return energy.value > 0;
    }

    public static void Apply(Play play, float speed)
    {
        play.energy.value -= Time.deltaTime * play.energy.consumptionRate * Mathf.Lerp(0, 1, speed / 60);
    }
}
