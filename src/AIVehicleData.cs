/*
 * Pairs one AI vehicle with the spawn point it starts from.
 */
using System;

[Serializable]
public class AIVehicleData
{
    /* Variables */
    public VehicleID vehicleID;
    public AISpawnPoint spawnPoint;
}
