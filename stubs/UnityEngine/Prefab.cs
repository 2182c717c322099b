// Stand-in for the Unity engine: what a scene or prefab would hold. Unity fills a script's
// serialized fields from the scene data; lacking that data, this stand-in gives each null field
// of type GameObject, Transform or a Component a child object named after the field, carrying
// that component, and an empty array to each array of those. A [HideInInspector] field is left
// alone: the editor offers no way to set it, so the scene data never does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Prefab
    {
        const int MaxDepth = 4;

        internal static void Fill(Component c)
        {
            List<Type> path = new List<Type>();
            path.Add(c.GetType());
            Fill(c, path, 0);
        }

        static void Fill(Component c, List<Type> path, int depth)
        {
            foreach (FieldInfo f in Serialization.Fields(c.GetType()))
            {
                // The inspector cannot set a hidden field, so a prefab leaves it null.
                if (f.IsDefined(typeof(HideInInspector), true)) continue;
                if (PrefabData.LeftNull(c, f.Name)) continue;
                Type ft = f.FieldType;
                if (ft.IsArray)
                {
                    Type et = ft.GetElementType();
                    if (ft.GetArrayRank() == 1 && Fillable(et) && f.GetValue(c) == null)
                        f.SetValue(c, Array.CreateInstance(et, 0));
                    continue;
                }
                if (!Fillable(ft) || depth >= MaxDepth || path.Contains(ft)) continue;
                if (f.GetValue(c) != null) continue;

                GameObject child = new GameObject(f.Name);
                child.m_Transform.SetParent(c.transform, false);
                if (ft == typeof(GameObject))
                {
                    f.SetValue(c, child);
                }
                else if (ft == typeof(Transform))
                {
                    f.SetValue(c, child.m_Transform);
                }
                else
                {
                    Component added = child.AddComponent(ft);
                    f.SetValue(c, added);
                    if (added != null)
                    {
                        path.Add(ft);
                        Fill(added, path, depth + 1);
                        path.RemoveAt(path.Count - 1);
                    }
                }
            }
        }

        static bool Fillable(Type t)
        {
            if (t == typeof(GameObject) || t == typeof(Transform)) return true;
            if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) return false;
            return t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
        }
    }

    // The fields Unity serializes: instance fields that are public or [SerializeField], not
    // [NonSerialized], of a type Unity can store.
    internal static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] result;
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out result)) return result;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(Serialization).Assembly; t = t.BaseType)
                chain.Insert(0, t);
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (!Storable(f.FieldType, 0)) continue;
                    list.Add(f);
                }
            }
            result = list.ToArray();
            lock (s_Fields) s_Fields[type] = result;
            return result;
        }

        internal static bool Storable(Type t, int depth)
        {
            if (depth > 7) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Storable(t.GetElementType(), depth + 1);
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Storable(t.GetGenericArguments()[0], depth + 1);
            if (t.IsValueType && t.Namespace == "UnityEngine" && t.Assembly == typeof(Serialization).Assembly) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t == typeof(object)) return false;
            return t.IsSerializable && t.Assembly != typeof(object).Assembly;
        }
    }
}
