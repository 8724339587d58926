// Stand-in for Realistic Car Controller's car controller: no physics; a speed in km/h, read from and driven into the Rigidbody's velocity by the inputs.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public bool engineRunning;
    public float speed;
    public float maxspeed = 120f;
    public float gasInput;
    public float brakeInput;
    public float steerInput;
    public float handbrakeInput;
    public float boostInput;

    const float ACCELERATION = 40f;
    const float BRAKING = 80f;
    const float IDLE_DECELERATION = 10f;
    const float STEER_DEGREES_PER_SEC = 90f;

    public void EnableEngine()
    {
        engineRunning = true;
    }

    public void DisableEngine()
    {
        engineRunning = false;
    }

    void Update()
    {
        float dt = Time.deltaTime;
        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb.isKinematic)
        {
            speed = 0f;
            return;
        }
        speed = rb.velocity.magnitude * 3.6f;
        bool driving = canControl && engineRunning;
        float gas = driving ? gasInput : 0f;
        float brake = driving ? Mathf.Max(brakeInput, handbrakeInput) : 0f;
        float topSpeed = maxspeed * (1f + (driving ? boostInput : 0f) * 0.5f);

        if (gas > 0f && speed < topSpeed)
        {
            speed = Mathf.Min(topSpeed, speed + gas * ACCELERATION * (1f + boostInput) * dt);
        }
        else
        {
            speed = Mathf.Max(0f, speed - (brake * BRAKING + IDLE_DECELERATION) * dt);
        }

        if (speed > 0f && driving)
        {
            // Steering turns the body at a fixed 90 degrees per second at any speed; real RCC
            // steers the front wheel colliders, so turning depends on speed and grip.
            transform.Rotate(0f, steerInput * STEER_DEGREES_PER_SEC * dt, 0f);
        }
        rb.velocity = transform.forward * (speed / 3.6f);
        transform.position += rb.velocity * dt;
    }
}
