// Stand-in for the Unity engine: MonoBehaviour, the base of the game's scripts, with Invoke and
// coroutines. The engine calls its messages (Awake, Start, Update, ...) by name.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        // OnEnable was called and OnDisable not yet.
        internal bool m_Live;
        internal bool m_StartQueued;
        internal System.Collections.Generic.Dictionary<string, System.Reflection.MethodInfo> m_Messages;

        public void Invoke(string methodName, float time)
        {
            Scheduler.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Scheduler.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Scheduler.CancelInvoke(this, methodName);
        }

        public void CancelInvoke()
        {
            Scheduler.CancelInvoke(this, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Scheduler.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messages.CallForCoroutine(this, methodName, value);
            if (routine == null) return null;
            return Scheduler.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Scheduler.StopCoroutines(this, methodName);
        }
    }
}
