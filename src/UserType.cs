/// <summary>
/// Two user types, with Unregistered as value zero.
/// </summary>
public enum UserType
{
    Unregistered,
    Facebook
}
