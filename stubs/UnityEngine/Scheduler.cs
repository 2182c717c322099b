// Stand-in for the Unity engine: Invoke/InvokeRepeating timers and coroutines, run by Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Scheduler
    {
        sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string name;
            public float at;
            public float repeat;
            public bool cancelled;
        }

        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { target = mb, name = name, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (e.target == (object)mb && (name == null || e.name == name)) e.cancelled = true;
            }
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        internal static void RunInvokes()
        {
            float now = Time.time;
            List<InvokeEntry> due = new List<InvokeEntry>();
            foreach (InvokeEntry e in s_Invokes)
            {
                if (!e.cancelled && e.at <= now) due.Add(e);
            }
            due.Sort((a, b) => a.at.CompareTo(b.at));
            foreach (InvokeEntry e in due)
            {
                if (e.cancelled) continue;
                if (e.target.m_Destroyed) { e.cancelled = true; continue; }
                if (e.repeat > 0f) e.at += e.repeat;
                else e.cancelled = true;
                Messages.CallInvoke(e.target, e.name);
            }
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (mb.m_Destroyed || mb.gameObject == null || !mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = mb;
            co.m_MethodName = methodName;
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, string methodName)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner == (object)mb && co.m_MethodName == methodName) co.m_Done = true;
            }
        }

        internal static void StopAll(MonoBehaviour mb)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner == (object)mb) co.m_Done = true;
            }
        }

        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        co.m_Done = true;
                        ResumeWaiters(co);
                    }
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = current;
                co.m_ResumeFrame = Time.frameCount + 1;
                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null) co.m_ResumeTime = Time.time + wait.m_Seconds;
                return;
            }
        }

        // A coroutine that yielded this one goes on as soon as it ends.
        static void ResumeWaiters(Coroutine finished)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (!co.m_Done && co.m_Wait == (object)finished) Step(co);
            }
        }

        static bool Ready(Coroutine co)
        {
            object w = co.m_Wait;
            Coroutine other = w as Coroutine;
            if (other != null) return other.m_Done;
            if (Time.frameCount < co.m_ResumeFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.m_ResumeTime;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            // A yielded object of any other type, such as a WaitForEndOfFrame, resumes on the next
            // frame here, while Unity resumes a WaitForEndOfFrame later in the same frame.
            return true;
        }

        internal static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                MonoBehaviour owner = co.m_Owner;
                if (owner.m_Destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                    continue;
                }
                if (Ready(co)) Step(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }
    }
}
