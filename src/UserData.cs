/*
 * A user profile with identity, type, social fields and location.
 */
using System;

[Serializable]
public class UserData
{
    /* Variables */
    public string id;
    public DateTime createdAt;
    public UserType type;
    public string name;
    public string facebookID;
    public string fullName;
    public string pictureURL;
    public Location location;

    /* Constructors */
    public UserData() { }
    public UserData(string id, DateTime createdAt, string name)
    {
        this.id = id;
        this.createdAt = createdAt;
        this.name = name;
        // Users built with this constructor start as Unregistered.
        this.type = UserType.Unregistered;
    }
}
