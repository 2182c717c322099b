// Stand-in for the Unity engine: finds a script's message methods by name through reflection
// (private ones and those of base classes included) and calls them, logging what they throw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> s_Cache = new Dictionary<(Type, string, bool), MethodInfo>();

        // The method called name on type (or a base class below MonoBehaviour) taking no
        // parameter or one; with hasArg the one-parameter form is preferred.
        internal static MethodInfo Find(Type type, string name, bool hasArg)
        {
            var key = (type, name, hasArg);
            MethodInfo found;
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue(key, out found)) return found;
            }
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && t.Assembly != typeof(Messages).Assembly; t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    int n = mi.GetParameters().Length;
                    if (n == 0 && none == null) none = mi;
                    else if (n == 1 && one == null) one = mi;
                }
            }
            found = hasArg ? (one ?? none) : (none ?? one);
            lock (s_Cache) s_Cache[key] = found;
            return found;
        }

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Lifecycle = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // Awake, Start, Update, ...: called each frame, so looked up once per type and name.
        internal static void CallLifecycle(MonoBehaviour mb, string name)
        {
            Dictionary<string, MethodInfo> set = mb.m_Messages;
            if (set == null)
            {
                Type type = mb.GetType();
                if (!s_Lifecycle.TryGetValue(type, out set)) s_Lifecycle[type] = set = new Dictionary<string, MethodInfo>();
                mb.m_Messages = set;
            }
            MethodInfo mi;
            if (!set.TryGetValue(name, out mi))
            {
                mi = Find(mb.GetType(), name, false);
                if (mi != null && mi.GetParameters().Length != 0) mi = null;
                set[name] = mi;
            }
            if (mi != null) Call(mb, mi, null);
        }

        // Calls mi on target; an IEnumerator it returns runs as a coroutine, as Unity does.
        internal static object Call(Component target, MethodInfo mi, object[] args)
        {
            object result = null;
            try
            {
                result = mi.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
            // Any method called here that returns an IEnumerator is started as a coroutine, so
            // this includes a lifecycle message such as Update coming through CallLifecycle; Unity
            // runs only some messages this way, such as Start, and reports an error for an Update
            // written as a coroutine.
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = target as MonoBehaviour;
            if (routine != null && mb != null && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
                Scheduler.StartCoroutine(mb, routine, null);
            return result;
        }

        static object[] Args(MethodInfo mi, object value)
        {
            ParameterInfo[] ps = mi.GetParameters();
            if (ps.Length == 0) return null;
            if (value == null && ps[0].ParameterType.IsValueType)
                return new object[] { Activator.CreateInstance(ps[0].ParameterType) };
            return new object[] { value };
        }

        // SendMessage: every script on an active go that has the method receives it.
        internal static bool Send(GameObject go, string name, object value)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo mi = Find(c.GetType(), name, value != null);
                if (mi == null) continue;
                received = true;
                ParameterInfo[] ps = mi.GetParameters();
                if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value))
                {
                    Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + ": the parameter has type " + value.GetType().Name + ", the function takes " + ps[0].ParameterType.Name);
                    continue;
                }
                Call(c, mi, Args(mi, value));
            }
            return received;
        }

        internal static void CallInvoke(MonoBehaviour mb, string name)
        {
            MethodInfo mi = Find(mb.GetType(), name, false);
            if (mi == null || mi.GetParameters().Length != 0)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            Call(mb, mi, null);
        }

        // StartCoroutine(methodName[, value]): calls the method and hands back its IEnumerator.
        internal static IEnumerator CallForCoroutine(MonoBehaviour mb, string name, object value)
        {
            MethodInfo mi = Find(mb.GetType(), name, value != null);
            if (mi == null || !typeof(IEnumerator).IsAssignableFrom(mi.ReturnType))
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            try
            {
                return (IEnumerator)mi.Invoke(mb, Args(mi, value));
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }
    }
}
