// Stand-in for the Unity engine: GameObject, a named node of the scene carrying components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        // A prefab held by Resources or an AssetBundle: outside the scene, never runs.
        internal bool m_IsAsset;
        // Kept by DontDestroyOnLoad.
        internal bool m_Kept;
        int m_Layer;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object", false)
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            m_Name = name;
            m_IsAsset = asset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset) Scene.AddRoot(this);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return m_Transform; } }

        public int layer
        {
            get { return m_Layer; }
            // Any int is stored as given, with no range check, whereas Unity rejects a layer
            // outside 0 to 31 with an error.
            set { m_Layer = value; }
        }

        // Settable so the Player can tag its main camera "MainCamera", as a scene does.
        public string tag
        {
            get { return m_Tag; }
            // Any string is stored, including one that is not a defined tag, whereas Unity refuses
            // a tag missing from the project's tag list with an error.
            set { m_Tag = value; }
        }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                Transform t = m_Transform;
                while (true)
                {
                    GameObject g = t.m_GameObject;
                    if (!g.m_ActiveSelf) return false;
                    if (t.m_Parent == null) return !g.m_IsAsset;
                    t = t.m_Parent;
                }
            }
        }

        // Unity 4's obsolete alias: reads activeInHierarchy, writes SetActive.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.Refresh(this);
        }

        public void SetActiveRecursively(bool state)
        {
            SetSelfRecursively(this, state);
            Engine.Refresh(this);
        }

        static void SetSelfRecursively(GameObject go, bool state)
        {
            go.m_ActiveSelf = state;
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                SetSelfRecursively(child.m_GameObject, state);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_Transform;
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent: '" + componentType.Name + "' can not be added to '" + name + "'");
                return null;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour) Engine.Register((MonoBehaviour)c);
            Engine.RefreshComponents(this);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c.GetType().Name == type) return c;
            }
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T) found.Add((T)c);
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return ComponentsInChildren<T>(this);
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return (T)FindInChildren(this, typeof(T));
        }

        internal static Component FindInChildren(GameObject go, Type type)
        {
            if (!go.activeInHierarchy && !go.m_IsAsset) return null;
            Component c = go.GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in go.m_Transform.m_Children)
            {
                c = FindInChildren(child.m_GameObject, type);
                if (c != null) return c;
            }
            return null;
        }

        internal static T[] ComponentsInChildren<T>(GameObject go) where T : Component
        {
            List<T> found = new List<T>();
            if (go.activeInHierarchy || go.m_IsAsset) CollectInChildren(go, found);
            return found.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, List<T> found) where T : Component
        {
            if (!go.m_ActiveSelf) return;
            foreach (Component c in go.m_Components)
            {
                if (!c.m_Destroyed && c is T) found.Add((T)c);
            }
            foreach (Transform child in go.m_Transform.m_Children)
                CollectInChildren(child.m_GameObject, found);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = Messages.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (Messages.Send(t.m_GameObject, methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Finds an active object: "/A/B" from a root, "A/B" anywhere, "B" by name.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.StartsWith("/"))
            {
                string[] parts = name.Substring(1).Split('/');
                foreach (GameObject root in Scene.Roots())
                {
                    GameObject found = FindPath(root, parts, 0);
                    if (found != null) return found;
                }
                return null;
            }
            string[] names = name.Split('/');
            foreach (GameObject go in Scene.AllSceneObjects())
            {
                if (go.m_Name != names[names.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.m_Transform;
                bool match = true;
                for (int i = names.Length - 2; i >= 0; i--)
                {
                    t = t.m_Parent;
                    if (t == null || t.m_GameObject.m_Name != names[i]) { match = false; break; }
                }
                if (match) return go;
            }
            return null;
        }

        static GameObject FindPath(GameObject go, string[] parts, int index)
        {
            if (go.m_Destroyed || !go.m_ActiveSelf || go.m_Name != parts[index]) return null;
            if (index == parts.Length - 1) return go;
            foreach (Transform child in go.m_Transform.m_Children)
            {
                GameObject found = FindPath(child.m_GameObject, parts, index + 1);
                if (found != null) return found;
            }
            return null;
        }

        // The stand-in for scene and prefab data: a new active object in the scene under parent
        // (null: a root) carrying the given components, whose null serialized fields of type
        // GameObject, Transform or a Component are filled with child objects named after the
        // fields (see Prefab.Fill). Awake and OnEnable run after all of it is built.
        public static GameObject CreateWith(string name, Transform parent, params Type[] componentTypes)
        {
            GameObject go;
            Engine.BeginBatch();
            try
            {
                go = new GameObject(name);
                if (parent != null) go.m_Transform.SetParent(parent, false);
                foreach (Type type in componentTypes)
                {
                    Component c = go.AddComponent(type);
                    if (c != null) Prefab.Fill(c);
                }
            }
            finally
            {
                Engine.EndBatch();
            }
            return go;
        }
    }
}
