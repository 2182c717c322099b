// Stand-in for the Unity engine: the saved data of a prefab, for the views whose code needs more
// than Prefab's made-up fields. In Resources/prefabs.txt a "path [TypeName]" line may be followed
// by indented lines (two spaces a level, the prefab's root object at one level) that describe the
// prefab's object tree:
//   TypeName ...               components of the object at this level
//   +Name [TypeName ...]       a child object; its own lines follow, one level deeper
//   TypeName.member = value    a field or property of that component of the object (added when
//                              missing): a number, true/false, null, text, @path (an object of the
//                              prefab by its path from the root, @ alone the root, as the member's
//                              type: GameObject, Transform or a component) or [value, value, ...] (an array or a List)
// The made-up fields of Prefab then fill only what the data leaves null without saying so.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    internal static class PrefabData
    {
        // Members the data of the prefab last loaded sets to null: the prefab leaves them empty.
        static readonly HashSet<KeyValuePair<Component, string>> s_Nulls = new HashSet<KeyValuePair<Component, string>>();

        internal static bool LeftNull(Component c, string member)
        {
            return s_Nulls.Contains(new KeyValuePair<Component, string>(c, member));
        }

        internal static void Apply(GameObject root, List<string> lines, List<Component> created)
        {
            s_Nulls.Clear();
            List<GameObject> levels = new List<GameObject> { null, root };
            List<KeyValuePair<GameObject, string>> assignments = new List<KeyValuePair<GameObject, string>>();
            foreach (string raw in lines)
            {
                string text = raw.Trim();
                int level = (raw.Length - raw.TrimStart(' ').Length) / 2;
                if (text.Length == 0 || text.StartsWith("#") || level < 1 || level >= levels.Count) continue;
                GameObject at = levels[level];
                if (text.Contains("="))
                {
                    assignments.Add(new KeyValuePair<GameObject, string>(at, text));
                    continue;
                }
                string[] parts = text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int first = 0;
                if (parts[0].StartsWith("+"))
                {
                    GameObject child = new GameObject(parts[0].Substring(1));
                    child.m_Transform.SetParent(at.transform, false);
                    levels.RemoveRange(level + 1, levels.Count - level - 1);
                    levels.Add(child);
                    at = child;
                    first = 1;
                }
                for (int i = first; i < parts.Length; i++) Add(at, parts[i], created);
            }
            foreach (KeyValuePair<GameObject, string> a in assignments) Assign(root, a.Key, a.Value, created);
        }

        static Component Add(GameObject go, string typeName, List<Component> created)
        {
            Type type = Types.Find(typeName, t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null) throw new ArgumentException("prefabs.txt: no component " + typeName);
            Component c = go.GetComponent(type);
            if (c != null) return c;
            c = go.AddComponent(type);
            if (c != null) created.Add(c);
            return c;
        }

        static void Assign(GameObject root, GameObject at, string text, List<Component> created)
        {
            int eq = text.IndexOf('=');
            string target = text.Substring(0, eq).Trim();
            string value = text.Substring(eq + 1).Trim();
            int dot = target.LastIndexOf('.');
            Component c = Add(at, target.Substring(0, dot), created);
            string member = target.Substring(dot + 1);
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo f = c.GetType().GetField(member, flags);
            PropertyInfo p = f == null ? c.GetType().GetProperty(member, flags) : null;
            if (f == null && (p == null || !p.CanWrite)) throw new ArgumentException("prefabs.txt: no member " + target);
            Type type = f != null ? f.FieldType : p.PropertyType;
            object v = Convert(root, value, type);
            if (v == null) s_Nulls.Add(new KeyValuePair<Component, string>(c, member));
            if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
        }

        static object Convert(GameObject root, string value, Type type)
        {
            if (value == "null") return null;
            bool list = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
            if (type.IsArray || list)
            {
                Type element = list ? type.GetGenericArguments()[0] : type.GetElementType();
                string inner = value.Trim('[', ']').Trim();
                string[] items = inner.Length == 0 ? new string[0] : inner.Split(',');
                Array array = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Convert(root, items[i].Trim(), element), i);
                return list ? Activator.CreateInstance(type, array) : array;
            }
            if (value.StartsWith("@"))
            {
                GameObject go = Find(root, value.Substring(1));
                if (type == typeof(Transform)) return go.transform;
                if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return go;
            }
            if (type == typeof(string)) return value;
            if (type.IsEnum) return Enum.Parse(type, value);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        static GameObject Find(GameObject root, string path)
        {
            Transform t = root.transform;
            foreach (string name in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Transform next = null;
                for (int i = 0; i < t.childCount && next == null; i++)
                {
                    if (t.GetChild(i).name == name) next = t.GetChild(i);
                }
                if (next == null) throw new ArgumentException("prefabs.txt: no object " + path + " in " + root.name);
                t = next;
            }
            return t.gameObject;
        }
    }
}
