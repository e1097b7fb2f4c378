// Stand-in for Unity's coroutine machinery: Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, AsyncOperation, and the scheduler the engine loop runs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;          // what the routine waits for (null: the next pass)
        internal float m_WaitUntil;      // WaitForSeconds: game time to resume
        internal int m_YieldPass;        // coroutine pass during/after which it yielded
        internal int m_YieldEofPass;
        internal bool m_Done;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Unity's asynchronous operation: yieldable in a coroutine until isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// This stub imitates only isDone. Unity's AsyncOperation also has progress, priority,
        /// allowSceneActivation and a completed event.
        /// </summary>
        bool m_IsDone;

        public bool isDone { get { return m_IsDone; } }

        /// <summary>Marks the operation done (engine thread).</summary>
        internal void Complete()
        {
            if (m_IsDone) return;
            m_IsDone = true;
        }
    }

    /// <summary>The scheduler: runs each routine's first step at once, then resumes it in the loop's coroutine pass
    /// after Update (WaitForEndOfFrame: after LateUpdate).</summary>
    internal static class Coroutines
    {
        static readonly List<Coroutine> s_All = new List<Coroutine>();
        static int s_Pass;
        static int s_EofPass;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (Object.IsNullOrDestroyed(owner) || owner.m_GameObject == null) return null;
            if (!owner.m_GameObject.m_ActiveInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            owner.m_Coroutines.Add(co);
            s_All.Add(co);
            Step(co);
            return co;
        }

        internal static void Stop(Coroutine co)
        {
            if (co == null || co.m_Done) return;
            Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            co.m_Stack.Clear();
            co.m_Wait = null;
            if (co.m_Owner != null) co.m_Owner.m_Coroutines.Remove(co);
        }

        internal static void StopAllOf(MonoBehaviour owner)
        {
            foreach (var co in owner.m_Coroutines.ToArray()) Finish(co);
        }

        internal static void Clear()
        {
            foreach (var co in s_All) { co.m_Done = true; co.m_Stack.Clear(); }
            s_All.Clear();
        }

        /// <summary>Resumes every routine whose wait is over (not those that yielded during this same pass).</summary>
        internal static void RunPass()
        {
            s_Pass++;
            var snapshot = s_All.ToArray();
            foreach (var co in snapshot)
            {
                if (co.m_Done || co.m_YieldPass >= s_Pass || co.m_Wait is WaitForEndOfFrame) continue;
                if (IsReady(co)) Step(co);
            }
            s_All.RemoveAll(c => c.m_Done);
        }

        internal static void RunEndOfFramePass()
        {
            s_EofPass++;
            var snapshot = s_All.ToArray();
            foreach (var co in snapshot)
            {
                if (co.m_Done || !(co.m_Wait is WaitForEndOfFrame) || co.m_YieldEofPass >= s_EofPass) continue;
                Step(co);
            }
            s_All.RemoveAll(c => c.m_Done);
        }

        static bool IsReady(Coroutine co)
        {
            object w = co.m_Wait;
            if (w == null) return true;
            if (w is WaitForSeconds) return Time.time >= co.m_WaitUntil;
            if (w is Coroutine other) return other.m_Done;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0) { Finish(co); return; }
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.m_Owner);
                    Finish(co);
                    return;
                }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                if (y is Coroutine other && other.m_Done) continue;
                co.m_Wait = y;
                co.m_YieldPass = s_Pass;
                co.m_YieldEofPass = s_EofPass;
                if (y is WaitForSeconds ws) co.m_WaitUntil = Time.time + ws.m_Seconds;
                return;
            }
        }
    }
}
