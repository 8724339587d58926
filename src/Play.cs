/*
 * Holds per-play state: coins, energy, boost and weapon-load stats, rivals and over-speed coins.
 * Level.InitPlay calls Init, which builds the three stats from Config's rulesData and then stores
 * them with the coins. SetRivals rebuilds the rival list from an arena's AI lineup. ActiveRivals
 * and HasRivals filter that list on each access.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Play
{
    /* Variables */
    public Currency coins;
    public Stat energy;
    public Stat boost;
    public Stat weaponLoad;
    public List<Rival> rivals;
    public int overSpeedCoins;

    /* Constructor */
    public Play()
    {
        this.coins = new Currency(CurrencyCode.CO);
        this.energy = new Stat(StatType.Energy);
        this.boost = new Stat(StatType.Boost);
        this.weaponLoad = new Stat(StatType.WeaponLoad);
        rivals = new List<Rival>();
    }

    /* Computed Props */
    public bool HasRivals { get { return this.ActiveRivals.Any(); } }

    /// <summary>
    /// Builds a new filtered list on every access.
    /// </summary>
    public List<Rival> ActiveRivals { get { return rivals.Where(rival => rival.isActive).ToList(); } }

    /* Methods */
    public void Init(Currency coins, Stat energy, Stat boost, Stat weaponLoad)
    {
        this.coins = coins;
        this.energy = energy;
        this.boost = boost;
        this.weaponLoad = weaponLoad;
    }
    public void Init()
    {
        // Starts with a fresh zero-coin CO currency.
        Init(new Currency(CurrencyCode.CO));
    }
    public void Init(Currency coins)
    {
		// Each Stat gets its consumption rate and initial value from Config.Instance.rulesData.
		// This reads the singleton, so it needs the Config asset available.
		Stat energy = new Stat(StatType.Energy, SingletonScriptableObject<Config>.Instance.rulesData.energyConsumption, SingletonScriptableObject<Config>.Instance.rulesData.initialEnergy);
        Stat boost = new Stat(StatType.Boost, SingletonScriptableObject<Config>.Instance.rulesData.boostConsumption, SingletonScriptableObject<Config>.Instance.rulesData.initialBoost);
        Stat weaponLoad = new Stat(StatType.WeaponLoad, SingletonScriptableObject<Config>.Instance.rulesData.weaponLoadConsumption, SingletonScriptableObject<Config>.Instance.rulesData.initialWeaponLoad);

        Init(coins, energy, boost, weaponLoad);
    }
    public void IncreaseEnergy(int value)
    {
        // Caps at maxValue. For example, value 90 with max 100 plus 20 becomes 100.
        energy.value += value;
        if (energy.value > energy.maxValue)
        {
            energy.value = energy.maxValue;
        }
    }
    public Rival GetRivalByVehicleType(VehicleID vehicleID)
    {
        return rivals.FirstOrDefault(rival => rival.vehicleID == vehicleID);
    }
    public void SetRivals(ArenaLevelData arenaLevelData)
    {
        // Replaces the list, so rivals from the previous play are dropped. Every new rival starts
        // active.
        rivals = new List<Rival>();
        arenaLevelData.aiVehiclesData.ForEach(vehicleData =>
        {
            var rival = new Rival { isActive = true, vehicleID = vehicleData.vehicleID };
            rivals.Add(rival);
        });
    }
}
