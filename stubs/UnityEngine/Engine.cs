// Stand-in for the Unity engine's player loop: the host steps frames, builds scenes and reports contacts (no engine here).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();

        public static event Action Frame;
        public static bool Offline;

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Unregister(GameObject go) { objects.Remove(go); }

        internal static void StopCoroutines(object owner)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (ReferenceEquals(co.owner, owner) || ReferenceEquals(co.owner.gameObject, owner)) co.Stop();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb) yield return mb;
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabledSelf && mb.gameObject.notifiedActive; }

        public static void Step(float deltaTime)
        {
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (AsyncOperation op in operations.ToArray()) op.Tick();
            foreach (MonoBehaviour mb in Behaviours())
                if (Live(mb) && mb.awoken && !mb.started)
                {
                    mb.started = true;
                    mb.Message("Start", null);
                }
            foreach (MonoBehaviour mb in Behaviours())
                if (Live(mb) && mb.started) mb.Message("Update", null);
            RunCoroutines(false);
            try
            {
                Frame?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            foreach (MonoBehaviour mb in Behaviours())
                if (Live(mb) && mb.started) mb.Message("LateUpdate", null);
            RunCoroutines(true);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.Ready(endOfFrame)) co.Advance();
        }

        static void DestroyScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Object.Destroy(go);
        }

        public static void Reset()
        {
            DestroyScene();
            objects.Clear();
            coroutines.Clear();
            operations.Clear();
            scenes.Clear();
            Resources.cache.Clear();
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Input.Clear();
            PlayerPrefs.cache = null;
            Application.OpenedURLs.Clear();
            SceneManager.current = 0;
            Offline = false;
        }

        public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

        /// <summary>
        /// Unity's LoadScene takes effect in the next frame, but this stub calls Object.Destroy on
        /// each root object and runs the registered builder at once.
        /// </summary>
        public static void LoadScene(int buildIndex)
        {
            DestroyScene();
            SceneManager.current = buildIndex;
            if (scenes.TryGetValue(buildIndex, out Action build)) build();
            else Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded: the host registered no builder for it.");
        }

        /// <summary>
        /// Unity reports a contact only when its physics finds one and a Rigidbody is on one side.
        /// Here the host calls this directly and needs no Rigidbody, and an inactive object or a
        /// disabled collider on either side drops the contact.
        /// </summary>
        public static void Contact(GameObject a, GameObject b)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (!a.activeInHierarchy || !b.activeInHierarchy || (ca != null && !ca.enabled) || (cb != null && !cb.enabled))
            {
                return;
            }
            if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger))
            {
                a.SendMessage("OnTriggerEnter", cb);
                b.SendMessage("OnTriggerEnter", ca);
            }
            else
            {
                a.SendMessage("OnCollisionEnter", new Collision(b, cb));
                b.SendMessage("OnCollisionEnter", new Collision(a, ca));
            }
        }

        public static void SendMessageToAll(string methodName, object arg)
        {
            foreach (GameObject go in objects.ToArray()) go.SendMessage(methodName, arg);
        }
    }
}
