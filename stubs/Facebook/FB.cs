// Stand-in for the Facebook SDK's FB (no Facebook here): Init succeeds at once; activations are printed and counted.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static int Activations { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void ActivateApp()
        {
            Activations++;
            Debug.Log("FB.ActivateApp");
        }
    }
}
