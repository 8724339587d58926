/*
 * Holds an arena's AI lineup, which Play.SetRivals reads to build one active Rival per entry.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ArenaLevelData
{
    public List<AIVehicleData> aiVehiclesData;

    /* Constructor */
    public ArenaLevelData()
    {
        // A new instance always starts with five fixed vehicles, each on its own spawn point, from
        // One to Five in order.
        aiVehiclesData = new List<AIVehicleData>
        {
            new AIVehicleData { vehicleID = VehicleID.Monster, spawnPoint = AISpawnPoint.One },
            new AIVehicleData { vehicleID = VehicleID.Medic, spawnPoint = AISpawnPoint.Two },
            new AIVehicleData { vehicleID = VehicleID.Chief, spawnPoint = AISpawnPoint.Three },
            new AIVehicleData { vehicleID = VehicleID.Iceberg, spawnPoint = AISpawnPoint.Four },
            new AIVehicleData { vehicleID = VehicleID.PD, spawnPoint = AISpawnPoint.Five }
        };
    }
}
