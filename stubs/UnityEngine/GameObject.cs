// Stand-in for the Unity engine's GameObject (no engine here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool building;
        internal bool notifiedActive;

        public bool activeSelf { get; internal set; } = true;
        /// <summary>
        /// This stub accepts any string, but Unity throws when the tag is not defined in its tag
        /// list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool building)
        {
            this.name = name;
            this.building = building;
            // Every object gets a RectTransform here, but Unity gives objects outside UI a plain
            // Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
            if (!building) UpdateActive();
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && !building && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelf == value) return;
            activeSelf = value;
            UpdateActive();
        }

        internal void UpdateActive()
        {
            bool now = activeInHierarchy;
            if (now != notifiedActive)
            {
                notifiedActive = now;
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && notifiedActive == now)
                    {
                        if (now) mb.Activate();
                        else mb.Deactivate();
                    }
                if (!now) Engine.StopCoroutines(this);
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.parent == transform) child.gameObject.UpdateActive();
        }

        /// <summary>
        /// This stub compares any string, but Unity reports an error for a tag not defined in its
        /// tag list.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Activate();
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is Transform) return;
            if (c is MonoBehaviour mb) mb.Kill(notifiedActive);
            c.destroyed = true;
            components.Remove(c);
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            bool wasActive = notifiedActive;
            notifiedActive = false;
            Engine.StopCoroutines(this);
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) mb.Kill(wasActive);
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            transform.AttachTo(null);
            Engine.Unregister(this);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, list, includeInactive);
        }

        /// <summary>
        /// By default, Unity skips inactive objects in the parent chain, but this loop checks every
        /// object up to the root, active or not.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) mb.Message(methodName, value);
        }
    }
}
