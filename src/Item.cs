/// <summary>
/// An owned inventory entry with catalog id, instance id, type, name and count.
/// </summary>
[System.Serializable]
public class Item
{
    public string id;
    public string instanceID;
    public ItemType type;
    public string name;
    public int amount;

    public Item(string id, string instanceID, ItemType type, string name, int amount)
    {
        this.id = id;
        this.instanceID = instanceID;
        this.type = type;
        this.name = name;
        this.amount = amount;
    }
    public void DecreaseAmount(int amount = 1)
    {
        // Subtracts directly without a lower bound, unlike Currency.DecreaseValue. For example, 3
        // minus 1 gives 2.
        this.amount -= amount;
    }
}
