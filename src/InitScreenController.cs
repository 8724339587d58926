/// <summary>
/// An empty screen class that only inherits BaseMonoBehaviour.
/// </summary>
public class InitScreenController : BaseMonoBehaviour {
}
