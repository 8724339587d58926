/*
 * Groups the player's data, inventory and coin balance.
 */
using System;
using UnityEngine;

[Serializable]
public class Player
{
    public PlayerData playerData = new PlayerData();
    public Inventory inventory = new Inventory();
    public Currency coins = new Currency(CurrencyCode.CO);

    /* Methods */
    public void SetCoins(Currency coins)
    {
        // Stores the given instance itself, so later changes through that reference apply here.
        this.coins = coins;
    }
}
