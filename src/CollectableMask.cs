/// <summary>
/// Layer number given to collectable and dead-zone triggers that Scenes builds.
/// </summary>
public enum CollectableMask
{
    Collectable = 8
}
