/*
 * Fires a physics cannonball and cleans it up after a timed lifetime or on its first hit. Show
 * resets the pooled ball, launches it with an impulse and starts a timer that arms the collider
 * and later hides it. A collision with anything outside the bots layer plays an effect and a
 * sound, pushes nearby rigidbodies away, then hides the ball. Init must run before Show, since it
 * fetches the Rigidbody and Collider.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VehicleCannonballController : BaseMonoBehaviour {
    /// <summary>
    /// Objects on this layer neither end the ball's flight nor receive explosion force.
    /// </summary>
    const int botsLayer = 9;

    [SerializeField] float speed = 45f;
    [SerializeField] GameObject explosionPSPrefab = default;
    Rigidbody rb = default;
	Collider col = default;
    ParticleSystem explosionPS = default;

    //----------------------------------------------------

    void OnCollisionEnter(Collision collision) {
    	if (collision.gameObject.layer == botsLayer)
            return;

        PlayExplosionPS();
        SingletonMonoBehaviour<AudioSystem>.Instance.PlayAudioClip("OnCannonballCollision", AudioLayer.Gameplay, false);
        ApplyExplosionSystem();
        Hide();
    }

    //----------------------------------------

    public override void Init() {
        base.Init();
    	rb = GetComponent<Rigidbody>();
		col = GetComponent<Collider>();
		// The collider stays off until AutoDisableRoutine arms it after launch.
		col.enabled = false;
        ToInitialPose();
    }

    public void Show(Vector3 directionForward) {
    	// Hiding first stops a running auto-disable timer and turns the collider off, so a reused
    	// ball restarts its lifetime.
    	Hide();
    	ToInitialPose();
        base.Show();
    	StartCoroutine(AutoDisableRoutine());
	
		// Impulse makes the launch speed independent of frame time, while the torque is applied as
		// a continuous force for this one step only.
		rb.AddForce(directionForward * speed, ForceMode.Impulse);
		rb.AddTorque(directionForward * speed, ForceMode.Force);
	}

    public override void Hide() {
    	base.Hide();
    	StopAllCoroutines();
    	col.enabled = false;
    }

    void ToInitialPose() {
        transform.localPosition = Vector3.zero;
		transform.rotation = Quaternion.identity;
        rb.Reset();
    }

    //----------------------------------------

    IEnumerator AutoDisableRoutine() {
    	float initialTime = Time.time;

    	// The 0.05 s delay keeps the ball from colliding at its spawn point right after launch.
    	yield return new WaitForSeconds(0.05f);
    	col.enabled = true;

    	// The loop polls only every 0.1 s. With an active time of 3, the checks fall at 0.05, 0.15
    	// … 3.05 s, so the ball hides at about 3.05 s.
    	while (initialTime + SingletonScriptableObject<Config>.Instance.rulesData.cannonballActiveTime > Time.time) {
    		yield return new WaitForSeconds(0.1f);
    	}

    	Hide();
    }

    void PlayExplosionPS() {
        // The effect is created once and reused, parented to the ball's parent rather than to the
        // ball itself.
        if (explosionPSPrefab && !explosionPS) {
            explosionPS = Instantiate(explosionPSPrefab, transform.parent).GetComponent<ParticleSystem>();
        }

        explosionPS.transform.position = transform.position;
        explosionPS.Play();
    }

    void ApplyExplosionSystem() {
        List<Collider> nearbyColliders = Physics.OverlapSphere(transform.position, SingletonScriptableObject<Config>.Instance.rulesData.weaponEffectRadius).ToList();
        nearbyColliders.ForEach(collider => {
            Rigidbody nearbyRB = collider.attachedRigidbody;

            if (nearbyRB != null && nearbyRB.gameObject.layer != botsLayer) {
                // An upwards modifier of 1 lifts the push, and Acceleration mode ignores each
                // body's mass.
                nearbyRB.AddExplosionForce(SingletonScriptableObject<Config>.Instance.rulesData.weaponEffectForce, transform.position, SingletonScriptableObject<Config>.Instance.rulesData.weaponEffectRadius, 1f, ForceMode.Acceleration);
            }
        });
    }
}
