/// <summary>
/// Gives Player the value 9, for code that needs it as an int.
/// </summary>
public enum Layer
{
    Player = 9
}
