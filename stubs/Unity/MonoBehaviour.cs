// Stands in for UnityEngine.MonoBehaviour (coroutines, Invoke by name incl. private methods, print) and the yield instructions
// (Coroutine, WaitForSeconds in game time, WaitForEndOfFrame, CustomYieldInstruction). The player loop that resumes them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var mi = Engine.Find(GetType(), methodName, 1);
            if (mi == null || !typeof(IEnumerator).IsAssignableFrom(mi.ReturnType))
            {
                Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
                return null;
            }
            var args = mi.GetParameters().Length == 0 ? null : new[] { value };
            var e = (IEnumerator)mi.Invoke(this, System.Reflection.BindingFlags.DoNotWrapExceptions, null, args, null);
            return Engine.Start(this, e, methodName);
        }
        /// <summary>
        /// Only the IEnumerator overload exists here; Unity also stops a coroutine by method name
        /// or by its Coroutine handle.
        /// </summary>
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.root == routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, null);

        // Runs after `time` seconds of game time, in the Invoke phase of a later frame (time 0: the next frame).
        public void Invoke(string methodName, float time) => AddInvoke(methodName, time, 0f, false);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => AddInvoke(methodName, time, repeatRate, true);
        void AddInvoke(string name, float time, float rate, bool repeat)
        {
            if (go.isAsset || destroyed) return;
            Engine.invokes.Add(new Engine.InvokeEntry { target = this, name = name, due = Time.timeD + Math.Max(0f, time), rate = rate, repeat = repeat, frame = Time.frames });
        }
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.target == (object)this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == (object)this && i.name == methodName);
        /// <summary>
        /// Unity also has a no-argument IsInvoking, absent here.
        /// </summary>
        public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.target == (object)this && i.name == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Async, Child }
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
        internal Wait kind;
        internal int frame;
        internal double until;
        internal AsyncOperation op;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
}
