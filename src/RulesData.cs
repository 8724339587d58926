/*
 * Default gameplay tuning values. Play.Init(Currency) reads the initial and consumption values for
 * energy, boost and weapon load.
 */
using System;

[Serializable]
public class RulesData
{
    public float initialEnergy = 100f;
    public float energyConsumption = 3f;
    public float initialBoost = 100f;
    public float boostConsumption = 25f;
    public float initialWeaponLoad = 100f;
    public float weaponLoadConsumption = 10f;
    public float cannonballActiveTime = 2f;
    public float weaponEffectRadius = 5f;
    public float weaponEffectForce = 10f;
    public float minimumSpeedForOverspeed = 70f;
    public int secsToRespawn = 3;
}
