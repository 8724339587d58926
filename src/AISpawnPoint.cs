/// <summary>
/// Arena spawn point names; Scenes places one point per name around a circle.
/// </summary>
public enum AISpawnPoint
{
    One,
    Two,
    Three,
    Four,
    Five
}
