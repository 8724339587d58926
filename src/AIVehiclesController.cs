/*
 * Keeps one pooled instance per AI car prefab and moves them through three states: inactive,
 * parked at a spawn point and frozen, and released to drive. Show first hides every car, then a
 * coroutine places the level's cars one by one. EnableVehicles later releases the active ones, and
 * DisableVehicles stops both routines and freezes whatever is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class AIVehiclesController : BaseMonoBehaviour
{
    [SerializeField]
    private List<GameObject> vehiclesPrefabs;
    [SerializeField]
    private List<Transform> aiSpawnPoints;

    private List<GameObject> vehicles = new List<GameObject>();

    public int ActiveVehiclesAmount {
        get {
            return ActiveVehicles.Count;
        }
    }

    public List<GameObject> ActiveVehicles {
        get {
            // Builds a new list on each read, filtered by activeInHierarchy, so cars switched off
            // by a dead zone drop out of the count and out of enable and disable passes.
            return vehicles.Where(vehicle => vehicle.activeInHierarchy).ToList();
        }
    }

    public override void Init()
    {
        // Instances are added in prefab order, and ShowVehicle looks a car up by casting its
        // VehicleID to an index, so that order must match the enum values.
        vehiclesPrefabs.ForEach(prefab => {
            InstantiateVehicle(prefab);
        });
    }

    public void Show(ArenaLevelData arenaLevelData, Transform target)
    {
        // Hiding first stops any running show or enable routine and deactivates every car, so cars
        // from the previous level do not stay in the scene.
        HideVehicles();
        StartCoroutine(ShowVehiclesRoutine(arenaLevelData, target));
    }

    public override void Hide()
    {
        HideVehicles();
    }

    public void EnableVehicles()
    {
        StartCoroutine(EnableVehiclesRoutine());
    }

    public void DisableVehicles()
    {
        // Stops a staggered show or release still running, so it cannot bring back or release cars
        // afterwards.
        StopAllCoroutines();
        ActiveVehicles.ForEach(vehicle => {
            DisableVehicle(vehicle);
        });
    }

    private void HideVehicles()
    {
        DisableVehicles();
        vehicles.ForEach(vehicle => {
            vehicle.SetActive(false);
        });
    }

    private void InstantiateVehicle(GameObject prefab)
    {
        GameObject vehicle = Instantiate(prefab, transform);
        vehicle.SetActive(false);
        vehicles.Add(vehicle);
    }

    private void ShowVehicle(VehicleID vehicleID, AISpawnPoint aiSpawnPoint, Transform target)
    {
        // The AISpawnPoint value is cast to an index, so aiSpawnPoints must be ordered to match
        // that enum.
        Transform spawnPoint = aiSpawnPoints[(int)aiSpawnPoint];
        GameObject vehicle = vehicles[(int)vehicleID];
        vehicle.transform.position = spawnPoint.transform.position;
        // Only the yaw comes from the spawn point; the car keeps its own pitch and roll.
        vehicle.transform.rotation = Quaternion.Euler(vehicle.transform.rotation.eulerAngles.x, spawnPoint.transform.rotation.eulerAngles.y, vehicle.transform.rotation.eulerAngles.z);
        vehicle.GetComponent<RCC_AICarController>().Init(vehicleID, target);
        vehicle.GetComponent<AIVehicleCollisionBehaviour>().Init(vehicleID);
        // The car is activated and then frozen at once, so it waits parked with the engine off
        // until EnableVehicles releases it.
        vehicle.SetActive(true);
        DisableVehicle(vehicle);
    }

    private void DisableVehicle(GameObject vehicle)
    {
        RCC_CarControllerV3 controller = vehicle.GetComponent<RCC_CarControllerV3>();
        controller.canControl = false;
        controller.DisableEngine();
        Rigidbody rb = vehicle.GetComponent<Rigidbody>();
        rb.velocity = new Vector3(0, 0, 0);
        rb.angularVelocity = new Vector3(0, 0, 0);
        // Velocities are zeroed before switching to kinematic, so the car keeps no leftover motion
        // and physics no longer moves it.
        rb.isKinematic = true;
    }

    #region Show Routines

    private IEnumerator ShowVehiclesRoutine(ArenaLevelData arenaLevelData, Transform target)
    {
        // Cars appear 0.3 s apart; four entries, for example, finish placing after about 0.9 s,
        // the first one immediately.
        for (int i = 0; i < arenaLevelData.aiVehiclesData.Count; i++) {
            ShowVehicle(arenaLevelData.aiVehiclesData[i].vehicleID, arenaLevelData.aiVehiclesData[i].spawnPoint, target);
            yield return new WaitForSeconds(0.3f);
        }
    }

    #endregion

    #region Enable Routines

    public IEnumerator EnableVehiclesRoutine ()
    {
        // The active list is captured once, so cars that a still running show routine activates
        // later are not released by this pass.
        List<GameObject> activeVehicles = ActiveVehicles;
        for (int i = 0; i < activeVehicles.Count; i++) {
            RCC_CarControllerV3 controller = activeVehicles[i].GetComponent<RCC_CarControllerV3>();
            controller.canControl = true;
            controller.EnableEngine();
            Rigidbody rb = activeVehicles[i].GetComponent<Rigidbody>();
            rb.isKinematic = false;
            yield return new WaitForSeconds(0.1f);
        }
    }

    #endregion
}
