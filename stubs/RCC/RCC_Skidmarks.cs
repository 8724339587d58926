// Stand-in for Realistic Car Controller's skidmarks manager: no marks are drawn, so there is nothing to clear.
using UnityEngine;

public class RCC_Skidmarks : MonoBehaviour
{
    public void Reset()
    {
    }
}
