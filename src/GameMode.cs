/// <summary>
/// Game modes; a Test launch names one of them, Free or Arena.
/// </summary>
public enum GameMode
{
    Free,
    Arena
}
