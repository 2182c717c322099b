// Stand-in for the Unity engine: AssetBundle. A bundle is a zip archive, one entry an asset:
// NAME.xml or NAME.txt is the TextAsset NAME; NAME.atlas (one sprite name a line) is the atlas
// component NAME (the NGUI UIAtlas), built by AddComponent and a call to its
// SetSpriteNames(string[]) method.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        // Entry file name -> its bytes, in archive order.
        readonly List<KeyValuePair<string, byte[]>> m_Entries = new List<KeyValuePair<string, byte[]>>();
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        AssetBundle()
        {
        }

        // Null when the bytes are not a zip archive.
        internal static AssetBundle FromBytes(byte[] data)
        {
            try
            {
                AssetBundle bundle = new AssetBundle();
                using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        if (entry.FullName.EndsWith("/")) continue;
                        using (Stream s = entry.Open())
                        using (MemoryStream ms = new MemoryStream())
                        {
                            s.CopyTo(ms);
                            bundle.m_Entries.Add(new KeyValuePair<string, byte[]>(entry.Name, ms.ToArray()));
                        }
                    }
                }
                bundle.m_Name = "AssetBundle";
                return bundle;
            }
            catch (InvalidDataException)
            {
                return null;
            }
        }

        static bool IsText(string ext) { return ext == ".xml" || ext == ".txt"; }

        static bool Fits(string ext, Type type)
        {
            if (IsText(ext)) return type.IsAssignableFrom(typeof(TextAsset));
            if (ext == ".atlas") return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract;
            // In this stub, an entry with any other extension never loads, while a Unity asset
            // bundle can also return textures, audio clips, prefabs and other asset types.
            return false;
        }

        public Object Load(string name, Type type)
        {
            if (m_Destroyed) return null;
            foreach (KeyValuePair<string, byte[]> e in m_Entries)
            {
                string ext = Path.GetExtension(e.Key).ToLowerInvariant();
                if (Path.GetFileNameWithoutExtension(e.Key) == name && Fits(ext, type))
                    return Make(e.Key, e.Value, type);
            }
            return null;
        }

        public Object[] LoadAll(Type type)
        {
            List<Object> all = new List<Object>();
            if (m_Destroyed) return all.ToArray();
            foreach (KeyValuePair<string, byte[]> e in m_Entries)
            {
                if (!Fits(Path.GetExtension(e.Key).ToLowerInvariant(), type)) continue;
                Object o = Make(e.Key, e.Value, type);
                if (o != null) all.Add(o);
            }
            return all.ToArray();
        }

        Object Make(string entry, byte[] data, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(entry);
            string key = entry + "|" + type.FullName;
            Object o;
            if (m_Loaded.TryGetValue(key, out o) && o != null) return o;
            if (IsText(Path.GetExtension(entry).ToLowerInvariant()))
            {
                o = new TextAsset(name, data);
            }
            else
            {
                string[] lines = Encoding.UTF8.GetString(data).Split(new[] { '\n' }, StringSplitOptions.None);
                List<string> names = new List<string>();
                foreach (string line in lines)
                {
                    string n = line.Trim();
                    if (n.Length > 0) names.Add(n);
                }
                GameObject go = new GameObject(name, true);
                Component c;
                Engine.BeginBatch();
                try
                {
                    c = go.AddComponent(type);
                    if (c != null) Prefab.Fill(c);
                }
                finally
                {
                    Engine.EndBatch();
                }
                if (c == null) return null;
                MethodInfo set = type.GetMethod("SetSpriteNames", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string[]) }, null);
                if (set != null) Messages.Call(c, set, new object[] { names.ToArray() });
                o = c;
            }
            m_Loaded[key] = o;
            return o;
        }

        // The bundle can no longer be loaded from; with true its loaded assets are destroyed too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in m_Loaded.Values)
                {
                    Component c = o as Component;
                    Engine.DestroyNow(c != null ? (Object)c.gameObject : o);
                }
            }
            m_Loaded.Clear();
            m_Destroyed = true;
        }
    }
}
