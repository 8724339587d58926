// Stand-in for the Unity engine's MonoBehaviour: messages found by reflection, coroutines (no engine here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableCalled;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) { found = m; break; }
            return methods[(type, name)] = found;
        }

        internal bool Message(string name, object arg)
        {
            MethodInfo m = FindMethod(GetType(), name);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Here any message that returns IEnumerator becomes a coroutine, Awake included,
                // unlike Unity, which does not run Awake as a coroutine.
                if (result is IEnumerator routine) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Message("Awake", null);
            }
            if (enabledSelf && !destroyed && gameObject.activeInHierarchy) SetEnableState(true);
        }

        internal void Deactivate() { SetEnableState(false); }

        internal void SetEnableState(bool on)
        {
            if (enableCalled == on) return;
            enableCalled = on;
            Message(on ? "OnEnable" : "OnDisable", null);
        }

        internal void Kill(bool wasActive)
        {
            if (destroyed) return;
            if (wasActive) Deactivate();
            Engine.StopCoroutines(this);
            if (awoken) Message("OnDestroy", null);
            destroyed = true;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine?.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in Engine.coroutines.ToArray())
                if (co.owner == this && co.routine == routine) co.Stop();
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

    }

    public class YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        object waitFor;
        int waitFrame;
        float waitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Stop()
        {
            done = true;
            Engine.coroutines.Remove(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            switch (waitFor)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= waitUntil;
                case Coroutine c: return !endOfFrame && c.done;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                case CustomYieldInstruction cyi: return !endOfFrame && !cyi.keepWaiting;
                default: return !endOfFrame && Time.frameCount > waitFrame;
            }
        }

        internal void Advance()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (done) return;
            if (!more)
            {
                Stop();
                foreach (Coroutine waiter in Engine.coroutines.ToArray())
                    if (waiter.waitFor == this && !waiter.done) waiter.Advance();
                return;
            }
            waitFor = routine.Current;
            waitFrame = Time.frameCount;
            if (waitFor is WaitForSeconds w) waitUntil = Time.time + w.seconds;
            else if (waitFor is IEnumerator nested && !(waitFor is CustomYieldInstruction))
                waitFor = owner.StartCoroutine(nested) ?? new Coroutine(owner, nested) { done = true };
        }
    }
}
