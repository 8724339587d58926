/// <summary>
/// Three launch modes; Production is value zero, so an unset field holds it.
/// </summary>
public enum LaunchMode
{
    Production,
    Tutorial,
    Test
}
