// Stand-in for the Unity engine: the things a coroutine yields (WaitForSeconds, a started
// Coroutine, AsyncOperation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_ResumeFrame;
        internal float m_ResumeTime;
        internal bool m_Done;

        internal Coroutine()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;

        internal AsyncOperation(bool done)
        {
            m_Done = done;
        }

        public bool isDone { get { return m_Done; } }

        /// <summary>
        /// In this stub, progress is only 0 or 1; Unity's progress also takes values in between
        /// while the operation runs.
        /// </summary>
        public float progress { get { return m_Done ? 1f : 0f; } }
    }
}
