// Stand-in for the Unity engine: the frame loop the Unity player runs. The Player calls
// Engine.Frame once a frame; the rest is the lifecycle Unity gives the game's scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float FixedStep = 0.02f;
        // Unity's Time.maximumDeltaTime.
        const float MaxDeltaTime = 1f / 3f;

        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<GameObject> s_Pending = new List<GameObject>();
        static int s_Batch;
        static float s_FixedAccumulator;
        static int s_PendingLevel = -1;
        static readonly List<AsyncOperation> s_PendingLoads = new List<AsyncOperation>();

        // One frame of the Unity player: Start for new scripts, FixedUpdate steps, Update,
        // Invokes and coroutines, LateUpdate, then the destroys and the level load of this frame.
        public static void Frame(float deltaTime)
        {
            if (deltaTime < 0f) deltaTime = 0f;
            if (deltaTime > MaxDeltaTime) deltaTime = MaxDeltaTime;
            Time.BeginFrame(deltaTime);

            RunStarts();

            s_FixedAccumulator += deltaTime;
            while (s_FixedAccumulator >= FixedStep)
            {
                s_FixedAccumulator -= FixedStep;
                Time.s_DeltaTime = FixedStep;
                Run("FixedUpdate");
            }
            Time.s_DeltaTime = deltaTime;

            Run("Update");
            Scheduler.RunInvokes();
            Scheduler.RunCoroutines();
            Run("LateUpdate");

            EndOfFrame();
        }

        static void RunStarts()
        {
            MonoBehaviour[] queue = s_StartQueue.ToArray();
            s_StartQueue.Clear();
            foreach (MonoBehaviour mb in queue)
            {
                mb.m_StartQueued = false;
                if (mb.m_Destroyed || mb.m_Started || !mb.m_Live) continue;
                mb.m_Started = true;
                Messages.CallLifecycle(mb, "Start");
            }
        }

        static void Run(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Live && mb.m_Started && !mb.m_Destroyed)
                    Messages.CallLifecycle(mb, message);
            }
        }

        static void EndOfFrame()
        {
            ProcessDestroys();
            if (s_PendingLevel >= 0)
            {
                int level = s_PendingLevel;
                s_PendingLevel = -1;
                AsyncOperation[] ops = s_PendingLoads.ToArray();
                s_PendingLoads.Clear();
                LoadLevelNow(level);
                foreach (AsyncOperation op in ops) op.m_Done = true;
                ProcessDestroys();
            }
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        internal static void QueueLevel(int index, AsyncOperation op)
        {
            s_PendingLevel = index;
            if (op != null) s_PendingLoads.Add(op);
        }

        static void LoadLevelNow(int level)
        {
            foreach (GameObject root in Scene.Roots())
            {
                if (!root.m_Kept) DestroyNow(root);
            }
            Application.s_LoadedLevel = level;
            BeginBatch();
            try
            {
                if (Application.sceneBuilder != null) Application.sceneBuilder(level);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                EndBatch();
            }
        }

        internal static void Register(MonoBehaviour mb)
        {
            s_Behaviours.Add(mb);
        }

        // While a batch is open (a scene, a clone or a prefab being built), Awake and OnEnable wait
        // until the whole of it exists, as in Unity.
        internal static void BeginBatch()
        {
            s_Batch++;
        }

        internal static void EndBatch()
        {
            if (--s_Batch > 0) return;
            while (s_Pending.Count > 0)
            {
                GameObject[] pending = s_Pending.ToArray();
                s_Pending.Clear();
                HashSet<GameObject> set = new HashSet<GameObject>(pending);
                foreach (GameObject go in pending)
                {
                    bool covered = false;
                    for (Transform t = go.m_Transform.m_Parent; t != null; t = t.m_Parent)
                    {
                        if (set.Contains(t.m_GameObject)) { covered = true; break; }
                    }
                    if (!covered) RefreshTree(go);
                }
            }
        }

        // Brings the scripts of go and its children in line with their active and enabled state:
        // Awake on first activation, OnEnable/OnDisable on changes, Start queued.
        internal static void Refresh(GameObject go)
        {
            if (s_Batch > 0) { s_Pending.Add(go); return; }
            RefreshTree(go);
        }

        internal static void RefreshComponents(GameObject go)
        {
            if (s_Batch > 0) { s_Pending.Add(go); return; }
            RefreshOne(go);
        }

        static void RefreshTree(GameObject go)
        {
            foreach (GameObject g in Scene.Subtree(go)) RefreshOne(g);
        }

        static void RefreshOne(GameObject g)
        {
            if (g.m_Destroyed) return;
            foreach (Component c in g.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed || mb.m_GameObject != g) continue;
                bool act = g.activeInHierarchy;
                if (act && !mb.m_Awoken)
                {
                    mb.m_Awoken = true;
                    Messages.CallLifecycle(mb, "Awake");
                    if (mb.m_Destroyed) continue;
                    act = g.activeInHierarchy;
                }
                bool want = act && mb.m_Enabled;
                if (want && !mb.m_Live)
                {
                    mb.m_Live = true;
                    if (!mb.m_Started && !mb.m_StartQueued)
                    {
                        mb.m_StartQueued = true;
                        s_StartQueue.Add(mb);
                    }
                    Messages.CallLifecycle(mb, "OnEnable");
                }
                else if (!want && mb.m_Live)
                {
                    mb.m_Live = false;
                    Messages.CallLifecycle(mb, "OnDisable");
                }
                if (!act) Scheduler.StopAll(mb);
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            s_DestroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (s_DestroyQueue.Count > 0)
            {
                Object[] queue = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object o in queue) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.m_Destroyed) return;
            if (o is GameObject) DestroyGameObject((GameObject)o);
            else if (o is Transform) Debug.LogError("Destroying the Transform of '" + o.name + "' is not allowed; destroy the GameObject instead.");
            else if (o is Component) DestroyComponent((Component)o);
            else o.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_Live)
                {
                    mb.m_Live = false;
                    Messages.CallLifecycle(mb, "OnDisable");
                }
                if (mb.m_Awoken) Messages.CallLifecycle(mb, "OnDestroy");
                Scheduler.StopAll(mb);
                Scheduler.CancelInvoke(mb, null);
            }
            if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            List<GameObject> all = Scene.Subtree(go);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_Live && !mb.m_Destroyed)
                    {
                        mb.m_Live = false;
                        Messages.CallLifecycle(mb, "OnDisable");
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_Awoken && !mb.m_Destroyed) Messages.CallLifecycle(mb, "OnDestroy");
                }
            }
            Transform t = go.m_Transform;
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            else Scene.RemoveRoot(go);
            foreach (GameObject g in all)
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components)
                {
                    c.m_Destroyed = true;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        Scheduler.StopAll(mb);
                        Scheduler.CancelInvoke(mb, null);
                    }
                }
            }
        }
    }

    // The scene's root objects in creation order.
    internal static class Scene
    {
        static readonly List<GameObject> s_Roots = new List<GameObject>();

        internal static void AddRoot(GameObject go)
        {
            if (!s_Roots.Contains(go)) s_Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_Roots.Remove(go);
        }

        internal static GameObject[] Roots()
        {
            return s_Roots.ToArray();
        }

        internal static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(go, list);
            return list;
        }

        static void AddSubtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                AddSubtree(child.m_GameObject, list);
        }

        internal static List<GameObject> AllSceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in s_Roots.ToArray()) AddSubtree(root, list);
            return list;
        }
    }
}
