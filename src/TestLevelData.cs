/*
 * Stage, mode and vehicle for a test launch.
 */
using System;

[Serializable]
public class TestLevelData
{
    /* Variables */
    public StageType stageType;
    public GameMode gameMode;
    public VehicleID vehicleID;
}
