/*
 * Spinning pickup that the player collects by touching it. On contact it plays its effect and
 * sound, vanishes straight away and hides itself once the sound ends; Show restores it for the
 * next run.
 */
using System.Collections;
using UnityEngine;

public class CollectableItemController : BaseMonoBehaviour
{
    private const int ROTATION_SPEED = 3;

    [SerializeField]
    private GameObject activePSPrefab;
    [SerializeField]
    private GameObject collisionPSPrefab;

    private MeshRenderer meshRenderer;
    private Collider col;
    private AudioSourceController audioSourceController;

    private Quaternion rotationDirection;
    private ParticleSystem collisionPS;

    #region Unity Event Methods

    private void Awake()
    {
        if (activePSPrefab != null) {
            // Particle objects are spawned as children, so they move and hide together with the
            // item.
            Instantiate(activePSPrefab, this.transform);
        }

        if (collisionPSPrefab != null) {
            GameObject psObject = Instantiate(collisionPSPrefab, this.transform);
            collisionPS =  psObject.GetComponent<ParticleSystem>();
        }

        audioSourceController = GetComponent<AudioSourceController>();
        meshRenderer = GetComponent<MeshRenderer>();
        col = GetComponent<Collider>();
        SetRotationDirection();
    }

    private void Update()
    {
        // For direction -1 the stored rotation reports a yaw of 359, so each frame turns 1077
        // degrees, which lands the same as 3 degrees the other way; for direction 1 it turns 3
        // degrees.
        transform.Rotate(rotationDirection.eulerAngles * ROTATION_SPEED);
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.layer != Layer.Player.ToInt()) {
            return;
        }

        if (collisionPS != null) {
            collisionPS.Play();
        }

        // Renderer and collider are switched off instead of the object, so the item vanishes and
        // cannot be picked up twice while the coroutine and its sound keep running.
        StartCoroutine(OnTriggerEnterRoutine());
        meshRenderer.enabled = false;
        col.enabled = false;
    }

    #endregion

    #region StageController Methods

    public override void Show()
    {
        base.Show();
        // Re-enables the renderer and collider that a pickup switched off.
        meshRenderer.enabled = true;
        col.enabled = true;
    }

    #endregion

    #region Coroutine "IEnumerator"

    private IEnumerator OnTriggerEnterRoutine ()
    {
        if (audioSourceController != null) {
            audioSourceController.Play();
            // Polls every 0.1 s; with no audio controller the item hides at once.
            while (audioSourceController.IsPlaying) {
                yield return new WaitForSeconds(0.1f);
            }
        }

        Hide();
    }

    #endregion

    #region Private Methods

    private void SetRotationDirection()
    {
        int[] directions = new int[] { -1, 1 };
        // The integer Random.Range excludes its upper bound, so the index is 0 or 1.
        rotationDirection = Quaternion.Euler(0, directions[Random.Range(0, 2)], 0);
    }

    #endregion
}
