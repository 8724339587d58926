/// <summary>
/// Per-session counters and flags kept by Level.
/// </summary>
[System.Serializable]
public class Session
{
    public int totalPlays;
    public bool hasRespawned;
    public bool hasMadePurchase;
}
