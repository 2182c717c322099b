// Stand-in for the Unity engine: Resources. The game's Resources folder is copied beside the
// program. A text file there (PATH, PATH.xml or PATH.txt) loads as a TextAsset, an image
// (PATH.png, PATH.jpg) as a Texture2D holding its bytes; a view path loads
// as a prefab: a GameObject outside the scene carrying the scripts that Resources/prefabs.txt names
// for the path (lines "path TypeName [TypeName...]"), or else the script whose class name is the
// path's last part, with the prefab's data lines that follow the path there (see PrefabData) and
// their other fields filled as scene data would (see Prefab).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        static Dictionary<string, string[]> s_PrefabTypes;
        static readonly Dictionary<string, List<string>> s_PrefabData = new Dictionary<string, List<string>>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path)
        {
            Object o;
            if (s_Loaded.TryGetValue(path, out o) && o != null) return o;
            o = LoadText(path) ?? LoadImage(path) ?? LoadPrefab(path);
            if (o != null) s_Loaded[path] = o;
            return o;
        }

        public static T Load<T>(string path) where T : Object
        {
            Object o = Load(path);
            T t = o as T;
            if (t != null) return t;
            GameObject go = o as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(typeof(T))) return go.GetComponent(typeof(T)) as T;
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded, and the cache of loaded assets is kept. The operation comes
            // back already done, while Unity frees unreferenced assets asynchronously.
            return new AsyncOperation(true);
        }

        static Object LoadText(string path)
        {
            // Only a file with no extension, or one ending in .xml or .txt, becomes a TextAsset
            // here; Unity also loads .bytes, .json, .csv and other text extensions as TextAsset.
            foreach (string candidate in new[] { path, path + ".xml", path + ".txt" })
            {
                string file = Path.Combine(Root, candidate);
                if (File.Exists(file))
                    return new TextAsset(Path.GetFileNameWithoutExtension(candidate), File.ReadAllBytes(file));
            }
            return null;
        }

        static Object LoadImage(string path)
        {
            // Only .png and .jpg are looked for here, while Unity also loads imported textures in
            // other image formats, such as .tga or .psd.
            foreach (string ext in new[] { ".png", ".jpg" })
            {
                string file = Path.Combine(Root, path + ext);
                if (!File.Exists(file)) continue;
                Texture2D texture = new Texture2D(File.ReadAllBytes(file));
                texture.m_Name = Path.GetFileName(path);
                return texture;
            }
            return null;
        }

        static Object LoadPrefab(string path)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            string[] typeNames;
            if (!PrefabTypes().TryGetValue(path, out typeNames)) typeNames = new[] { name };
            List<Type> types = new List<Type>();
            foreach (string typeName in typeNames)
            {
                Type type = Types.Find(typeName, t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
                if (type == null) return null;
                types.Add(type);
            }

            GameObject go = new GameObject(name, true);
            Engine.BeginBatch();
            try
            {
                List<Component> created = new List<Component>();
                foreach (Type type in types)
                {
                    Component c = go.AddComponent(type);
                    if (c != null) created.Add(c);
                }
                List<string> data;
                if (s_PrefabData.TryGetValue(path, out data)) PrefabData.Apply(go, data, created);
                foreach (Component made in created) Prefab.Fill(made);
            }
            finally
            {
                Engine.EndBatch();
            }
            return go;
        }

        static Dictionary<string, string[]> PrefabTypes()
        {
            if (s_PrefabTypes != null) return s_PrefabTypes;
            s_PrefabTypes = new Dictionary<string, string[]>();
            string file = Path.Combine(Root, "prefabs.txt");
            if (!File.Exists(file)) return s_PrefabTypes;
            List<string> data = null;
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.StartsWith(" "))
                {
                    if (data != null) data.Add(line);
                    continue;
                }
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0 || parts[0].StartsWith("#")) continue;
                s_PrefabData[parts[0]] = data = new List<string>();
                if (parts.Length < 2) continue;
                string[] typeNames = new string[parts.Length - 1];
                Array.Copy(parts, 1, typeNames, 0, typeNames.Length);
                s_PrefabTypes[parts[0]] = typeNames;
            }
            return s_PrefabTypes;
        }
    }

    // Finds a type by full name, or by class name among those that pass a test, in every loaded
    // assembly.
    internal static class Types
    {
        static readonly Dictionary<string, List<Type>> s_ByName = new Dictionary<string, List<Type>>();
        static readonly Dictionary<string, Type> s_ByFullName = new Dictionary<string, Type>();
        static int s_AssemblyCount;

        internal static Type Find(string name, Func<Type, bool> test)
        {
            lock (s_ByName)
            {
                Scan();
                Type found;
                if (s_ByFullName.TryGetValue(name, out found) && test(found)) return found;
                List<Type> list;
                if (s_ByName.TryGetValue(name, out list))
                {
                    foreach (Type t in list)
                    {
                        if (test(t)) return t;
                    }
                }
                return null;
            }
        }

        static void Scan()
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (assemblies.Length == s_AssemblyCount) return;
            s_AssemblyCount = assemblies.Length;
            s_ByName.Clear();
            s_ByFullName.Clear();
            foreach (Assembly a in assemblies)
            {
                if (a.IsDynamic) continue;
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t == null || t.FullName == null) continue;
                    if (!s_ByFullName.ContainsKey(t.FullName)) s_ByFullName[t.FullName] = t;
                    List<Type> list;
                    if (!s_ByName.TryGetValue(t.Name, out list)) s_ByName[t.Name] = list = new List<Type>();
                    list.Add(t);
                }
            }
        }
    }
}
