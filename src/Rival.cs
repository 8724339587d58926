/*
 * One AI opponent's vehicle and whether it is active.
 */
using System;

[Serializable]
public class Rival
{
    /* Variables */
    public bool isActive;
    public VehicleID vehicleID;
}
