// Stand-in for the Unity engine's SceneManager and AsyncOperation: scenes are the host's builders (no engine here).
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        readonly int sceneIndex;

        internal AsyncOperation(int sceneIndex)
        {
            this.sceneIndex = sceneIndex;
            Engine.operations.Add(this);
        }

        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation { get; set; } = true;

        internal void Tick()
        {
            // Progress moves in fixed 0.45 steps per Tick, unlike Unity's real load progress: 0,
            // 0.45, 0.9, then the scene loads once activation is allowed.
            if (progress < 0.9f) progress = Math.Min(0.9f, progress + 0.45f);
            else if (allowSceneActivation)
            {
                Engine.operations.Remove(this);
                Engine.LoadScene(sceneIndex);
                progress = 1f;
                isDone = true;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static int current;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return new AsyncOperation(sceneBuildIndex); }
    }
}
