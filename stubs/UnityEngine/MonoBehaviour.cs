// Plain stand-in of the Unity engine (no renderer): MonoBehaviour with coroutines and InvokeRepeating,
// and the yield instructions a coroutine can wait on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Invocation> invocations = new List<Invocation>();

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return StartCoroutine(routine, methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine, methodName);
            coroutines.Add(co);
            Host.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.root == routine) c.Stop(); }
        public void StopCoroutine(Coroutine routine) { routine.Stop(); }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop(); }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { invocations.Add(new Invocation(methodName, Time.time + time, repeatRate)); }
        public bool IsInvoking(string methodName) { return invocations.Exists(i => i.methodName == methodName); }
        public void CancelInvoke() { invocations.Clear(); }

        internal void RunInvocations()
        {
            foreach (Invocation inv in invocations.ToArray())
            {
                if (inv.due > Time.time + 1e-5f || !invocations.Contains(inv)) continue;
                inv.due += inv.repeat;
                Host.Call(this, inv.methodName, null);
                if (destroyed || !gameObject.activeInHierarchy) return;
            }
        }
    }

    internal class Invocation
    {
        public readonly string methodName;
        public float due;
        public readonly float repeat;
        public Invocation(string methodName, float due, float repeat) { this.methodName = methodName; this.due = due; this.repeat = repeat; }
    }

    public class YieldInstruction { }

    /// <summary>
    /// Unity's CustomYieldInstruction is an IEnumerator whose MoveNext returns keepWaiting; here it
    /// derives from YieldInstruction, so Coroutine.Step does not push it as a nested routine and
    /// Waiting polls keepWaiting directly instead.
    /// </summary>
    public abstract class CustomYieldInstruction : YieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            root = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        bool Waiting()
        {
            switch (waitingOn)
            {
                case WaitForSeconds _: return Time.time < resumeAt - 1e-5f;
                case Coroutine c: return !c.done;
                case AsyncOperation op: return !op.isDone;
                case CustomYieldInstruction custom: return custom.keepWaiting;
                case WWW www: return !www.isDone;
                default: return false;
            }
        }

        // Resumes the routine when what it waits on is over; called once a frame after Update.
        internal void Step()
        {
            if (done) return;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy) { Stop(); return; }
            if (Waiting()) return;
            waitingOn = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                waitingOn = current;
                if (current is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
                return;
            }
            Stop();
        }
    }
}
