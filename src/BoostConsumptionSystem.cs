/*
 * Drains the play's boost each frame at consumptionRate units per second, while any boost remains
 * and either the touch or the keyboard boost input is nonzero.
 */
using UnityEngine;

public class BoostConsumptionSystem
{
    public static bool CanApply(Stat boost)
    {
        return boost.HasAny &&
            (
            SingletonMonoBehaviour<InputSystem>.Instance.boost != 0 ||
            SingletonMonoBehaviour<InputSystem>.Instance.keyboardInputData.boost != 0
            );
    }

    public static void Apply(Play play)
    {
        play.boost.value -= play.boost.consumptionRate * Time.deltaTime;
    }
}
