// Stand-in for the RSG promise library's Promise and Promise<T> (no library here).
using System;
using System.Collections.Generic;

namespace RSG
{
    public class Promise<T> : IPromise<T>
    {
        enum State { Pending, Resolved, Rejected }

        State state;
        T value;
        Exception error;
        List<Action> waiting = new List<Action>();

        /// <summary>
        /// Settling again is ignored here; RSG throws a PromiseStateException when Resolve or
        /// Reject is called on a promise that is no longer pending.
        /// </summary>
        public void Resolve(T value)
        {
            if (state != State.Pending) return;
            this.value = value;
            Settle(State.Resolved);
        }

        /// <summary>
        /// A rejection with no Catch further down is dropped silently; RSG reports it through the
        /// static Promise.UnhandledException event.
        /// </summary>
        public void Reject(Exception ex)
        {
            if (state != State.Pending) return;
            error = ex;
            Settle(State.Rejected);
        }

        void Settle(State state)
        {
            this.state = state;
            List<Action> handlers = waiting;
            waiting = null;
            handlers.ForEach(handler => handler());
        }

        // The next promise settles through onResolved or onRejected; a throw rejects it.
        IPromise<U> Chain<U>(Action<T, Promise<U>> onResolved, Action<Exception, Promise<U>> onRejected)
        {
            var next = new Promise<U>();
            Action handler = () =>
            {
                try
                {
                    if (state == State.Resolved) onResolved(value, next);
                    else onRejected(error, next);
                }
                catch (Exception ex)
                {
                    next.Reject(ex);
                }
            };
            if (state == State.Pending) waiting.Add(handler);
            else handler();
            return next;
        }

        public IPromise<T> Then(Action<T> onResolved)
        {
            return Chain<T>((v, next) => { onResolved(v); next.Resolve(v); }, (e, next) => next.Reject(e));
        }

        public IPromise<T> Then(Func<T, IPromise> onResolved)
        {
            return Chain<T>((v, next) => onResolved(v).Then(() => next.Resolve(v)).Catch(next.Reject), (e, next) => next.Reject(e));
        }

        public IPromise<U> Then<U>(Func<T, IPromise<U>> onResolved)
        {
            return Chain<U>((v, next) => onResolved(v).Then(next.Resolve).Catch(next.Reject), (e, next) => next.Reject(e));
        }

        public IPromise<T> Catch(Action<Exception> onRejected)
        {
            return Chain<T>((v, next) => next.Resolve(v), (e, next) => { onRejected(e); next.Resolve(default(T)); });
        }
    }

    public class Promise : IPromise
    {
        readonly Promise<object> inner = new Promise<object>();

        public void Resolve()
        {
            inner.Resolve(null);
        }

        public void Reject(Exception ex)
        {
            inner.Reject(ex);
        }

        static IPromise From(IPromise<object> promise)
        {
            var next = new Promise();
            promise.Then(v => next.Resolve()).Catch(next.Reject);
            return next;
        }

        public IPromise Then(Action onResolved)
        {
            return From(inner.Then(v => onResolved()));
        }

        public IPromise Then(Func<IPromise> onResolved)
        {
            return From(inner.Then(v => onResolved()));
        }

        public IPromise<U> Then<U>(Func<IPromise<U>> onResolved)
        {
            return inner.Then(v => onResolved());
        }

        public IPromise Catch(Action<Exception> onRejected)
        {
            return From(inner.Catch(onRejected));
        }
    }
}
