// Stand-in for the Unity engine: Object.Instantiate. A GameObject is copied with its children
// and components; the components' serialized fields are copied, and references to objects inside
// the copied tree point at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original)
        {
            if ((object)original == null || original.m_Destroyed)
            {
                // Unity throws an ArgumentException with this message instead, while this stub
                // only logs it as an error and returns null.
                Debug.LogError("The Object you want to instantiate is null.");
                return null;
            }
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
            {
                Object copy = original.CloneAsset();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            GameObject source = go ?? comp.m_GameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            Engine.BeginBatch();
            try
            {
                List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
                root = CopyTree(source, null, map, pairs);
                root.m_Name = source.m_Name + "(Clone)";
                Transform rt = root.m_Transform, st = source.m_Transform;
                rt.m_LocalPosition = st.position;
                rt.m_LocalRotation = st.rotation;
                rt.m_LocalScale = st.m_LocalScale;
                foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
            }
            finally
            {
                Engine.EndBatch();
            }
            if (comp != null) return (Object)map[comp];
            return root;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.m_Name);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.m_Transform] = copy.m_Transform;
            if (parent != null) copy.m_Transform.SetParent(parent, false);
            copy.m_Transform.m_LocalPosition = source.m_Transform.m_LocalPosition;
            copy.m_Transform.m_LocalRotation = source.m_Transform.m_LocalRotation;
            copy.m_Transform.m_LocalScale = source.m_Transform.m_LocalScale;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = copy;
                if (c is Behaviour) ((Behaviour)n).m_Enabled = ((Behaviour)c).m_Enabled;
                copy.m_Components.Add(n);
                if (n is MonoBehaviour) Engine.Register((MonoBehaviour)n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in source.m_Transform.m_Children)
                CopyTree(child.m_GameObject, copy.m_Transform, map, pairs);
            Engine.RefreshComponents(copy);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from.GetType().Assembly == typeof(Cloner).Assembly)
            {
                // The engine's own components (Camera, BoxCollider, ...): all their state.
                for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (!f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
                    }
                }
                return;
            }
            foreach (FieldInfo f in Serialization.Fields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            Object o = value as Object;
            if ((object)o != null)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || depth > 7) return value;
            if (t.IsArray)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map, depth + 1), i);
                return dst;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value;
                IList dst = (IList)Activator.CreateInstance(t);
                foreach (object item in src) dst.Add(CopyValue(item, map, depth + 1));
                return dst;
            }
            if (t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                {
                    foreach (FieldInfo f in bt.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                }
                return copy;
            }
            return value;
        }
    }
}
