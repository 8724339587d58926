/*
 * Refills boost after a pause. While boost is below its maximum and no boost input is held, Apply
 * counts elapsed time and adds boost only after more than three seconds.
 */
using UnityEngine;

public class BoostRegenerationSystem
{
    static float regenerationTime;

    public static bool CanApply(Stat boost)
    {
        // Regeneration runs only while neither touch nor keyboard boost is held.
        if (boost.value < boost.maxValue)
            if (SingletonMonoBehaviour<InputSystem>.Instance.boost == 0 &&
                SingletonMonoBehaviour<InputSystem>.Instance.keyboardInputData.boost == 0)
                return true;

        regenerationTime = 0f;

        return false;
    }

    public static void Apply(Play play)
    {
        if (regenerationTime > 3f)
            play.boost.value += play.boost.consumptionRate / 1.5f * Time.deltaTime;

        regenerationTime += Time.deltaTime;
    }
}
