/*
 * Arena stage that adds AI opponents to the base stage behaviour: Init also prepares the pooled AI
 * cars, and Show displays the stage and then spawns the level's AI cars aimed at the player's
 * vehicle.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaController : StageController
{
    [Header("ArenaController")]
    public AIVehiclesController aiVehiclesController;
    public List<Transform> cameraPoints;

    private ArenaLevelData arenaLevelData;

    #region Initialize

    public override void Init()
    {
        base.Init();
        aiVehiclesController.Init();
    }

    #endregion

    #region Show StageController

    public void Show (ArenaLevelData arenaLevelData, GameObject currentVehicle)
    {
        base.Show();
        ShowAIVehicles(arenaLevelData, currentVehicle.transform);
    }

    public void ShowAIVehicles(ArenaLevelData arenaLevelData, Transform target)
    {
        aiVehiclesController.Show(arenaLevelData, target);
    }

    #endregion

    #region Hide

    public void HideAIVehicles()
    {
        // Stops any staggered spawn or release and deactivates every AI car.
        aiVehiclesController.Hide();
    }

    #endregion
}
