/// <summary>
/// Holds one frame of driving input axes.
/// </summary>
[System.Serializable]
public class InputData
{
    /* Variables */
    public float steer;
    public float brake;
    public float gas;
    public float boost;
    public float handbrake;
    public float pitch;

    /* Constructors */
    public InputData(float gas, float brake, float steer, float boost)
    {
        this.gas = gas;
        this.brake = brake;
        this.steer = steer;
        this.boost = boost;
        // The four-argument form zeroes handbrake, and pitch keeps its default of 0.
        this.handbrake = 0;
    }

    /* Computed Variables */
    public bool IsInUse
    {
        // True as soon as any axis is nonzero, including handbrake and pitch.
        get { return steer != 0 || brake != 0 || gas != 0 || boost != 0 || handbrake != 0 || pitch != 0; }
    }
    
    // For GamePad
    public InputData(float gas, float brake, float steer, float boost, float pitch) : this(gas, brake, steer, boost)
    {
        this.pitch = pitch;
    }
}
