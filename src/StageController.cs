/*
 * A stage object that exposes one spawn point transform, set in the Inspector.
 */
using UnityEngine;

public class StageController : BaseMonoBehaviour
{
    [Header("StageController")]
    public Transform spawnPoint;
}
