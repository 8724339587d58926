/// <summary>
/// Two choices at a level's end: replay it or exit.
/// </summary>
public enum LevelEndMode
{
    Replay,
    Exit
}
