/*
 * Rewards a collected item by its tag, but only when its layer equals the Collectable value. Coin
 * tags add their amount to the play's coins, and Battery adds 33 through IncreaseEnergy.
 */
using UnityEngine;

public class CollectableItemSystem
{
    public static bool CanApply(GameObject item)
    {
        return item.layer == (int)CollectableMask.Collectable;
    }

    public static void Apply(GameObject item, Play play)
    {
        // Any tag not listed here gives nothing.
        switch (item.tag)
        {
            case "TwentyFiveCoins":
                play.coins.value += 25;
                break;
            case "FiftyCoins":
                play.coins.value += 50;
                break;
            case "HundredCoins":
                play.coins.value += 100;
                break;
            case "FiveHundredCoins":
                play.coins.value += 500;
                break;
            case "Battery":
                play.IncreaseEnergy(33);
                break;
        }
    }
}
