/*
 * Fills the play's weapon load each frame at consumptionRate per second until it is full.
 */
using UnityEngine;

public class WeaponLoadingSystem
{
    public static bool CanApply(Play play)
    {
        return !play.weaponLoad.IsFull;
    }

    public static void Apply(Play play)
    {
        play.weaponLoad.value += play.weaponLoad.consumptionRate * Time.deltaTime;
    }
}
