// Stand-in for the Unity engine: coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal int yieldFrame;
        internal double waited;
        internal bool done;
    }

    // Runs to the first yield at once; resumes in the frame's coroutine step after null (next
    // frame), WaitForSeconds (its time passed), AsyncOperation (done) or a Coroutine (finished).
    // A yielded IEnumerator runs nested at once.
    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (owner.destroyed || owner.go is null || !owner.go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            co.stack.Push(routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { co.done = true; Debug.LogException(ex); return; }
                if (co.done) return;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = y;
                co.yieldFrame = Time.frameCount;
                co.waited = 0;
                return;
            }
        }

        internal static void Tick()
        {
            foreach (var co in running.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (co.yieldFrame >= Time.frameCount) continue;
                bool ready;
                switch (co.waitFor)
                {
                    case WaitForSeconds w:
                        co.waited += Time.deltaTime;
                        ready = co.waited >= w.seconds - 1e-5;
                        break;
                    case AsyncOperation op: ready = op.isDone; break;
                    case Coroutine other: ready = other.done; break;
                    // Any other yielded object resumes next frame, as null does; this stub has no
                    // WaitForEndOfFrame or WaitForFixedUpdate, which in Unity resume later in the
                    // same frame.
                    default: ready = true; break;
                }
                if (ready) Advance(co);
            }
            running.RemoveAll(c => c.done);
        }

        internal static void Stop(Coroutine co) { if (co != null) co.done = true; }
        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in running)
                if (ReferenceEquals(co.owner, owner) && ReferenceEquals(co.routine, routine)) co.done = true;
        }
        internal static void StopOwner(MonoBehaviour owner)
        {
            foreach (var co in running)
                if (ReferenceEquals(co.owner, owner)) co.done = true;
        }
        internal static void StopObject(GameObject g)
        {
            foreach (var co in running)
                if (ReferenceEquals(co.owner.go, g)) co.done = true;
        }
        internal static void Clear()
        {
            foreach (var co in running) co.done = true;
            running.Clear();
        }
    }
}
