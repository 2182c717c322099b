// Stand-in for the Unity engine: Component and Behaviour, the parts a GameObject carries.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject == null ? null : m_GameObject.m_Transform; } }

        public Collider collider { get { return GetComponent<Collider>(); } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public string tag { get { return m_GameObject == null ? null : m_GameObject.tag; } }

        internal override string GetName() { return m_GameObject == null ? m_Name : m_GameObject.name; }

        internal override void SetName(string value)
        {
            if (m_GameObject == null) m_Name = value;
            else m_GameObject.name = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return m_GameObject == null ? null : (T)m_GameObject.GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject == null ? null : m_GameObject.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return m_GameObject == null ? null : m_GameObject.GetComponent(type);
        }

        public T[] GetComponents<T>() where T : Component
        {
            return m_GameObject == null ? new T[0] : m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return m_GameObject == null ? null : (T)GameObject.FindInChildren(m_GameObject, typeof(T));
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return m_GameObject == null ? new T[0] : GameObject.ComponentsInChildren<T>(m_GameObject);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject != null && this is MonoBehaviour) Engine.RefreshComponents(m_GameObject);
            }
        }

        internal bool isActiveAndEnabled
        {
            get { return m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }
    }
}
