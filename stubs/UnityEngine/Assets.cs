// Stand-in for the Unity engine (asset table, Resources, AssetBundle, art placeholders): not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// The asset table (AssetTable.txt next to the running assembly): one line per scene root, prefab or
    /// Resources path, naming the component types (full names) on its root:
    ///   scene NAME[/ROOT]: Type, Type...     (several lines = several roots; table order = build index)
    ///   prefab [BUNDLE/]NAME: Type, ...       (AssetBundle.LoadAsset; bundle-qualified entries win)
    ///   resource PATH: Type, ...              (Resources.Load; a non-component type = that asset's type)
    ///   path NAME: a/b/c[=Type], ...          (blank children made at build, optionally with a component; scene paths start with a root name)
    ///   array TYPE.FIELD: N | name, name...   (an empty serialized array/list field gets N blank elements, or named ones)
    ///   scale TYPE.FIELD: S                   (the blank object made for that field starts at local scale S, as saved)
    /// '#' starts a comment. Objects built from it are blank scene content.
    /// </summary>
    internal static class Assets
    {
        internal sealed class Entry
        {
            public string kind, name, root;
            public List<string> types = new List<string>();
        }

        static List<Entry> table;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        static bool loadedAll;

        internal static void ResetState() { cache.Clear(); }

        internal static List<Entry> Table
        {
            get
            {
                if (table != null) return table;
                table = new List<Entry>();
                string path = Path.Combine(AppContext.BaseDirectory, "AssetTable.txt");
                if (!File.Exists(path)) path = Path.Combine(Path.GetDirectoryName(typeof(Assets).Assembly.Location) ?? "", "AssetTable.txt");
                if (!File.Exists(path)) { Debug.LogError("AssetTable.txt not found"); return table; }
                foreach (string raw in File.ReadAllLines(path))
                {
                    string line = raw.Trim();
                    int hash = line.IndexOf('#');
                    if (hash >= 0) line = line.Substring(0, hash).Trim();
                    int sp = line.IndexOf(' '), colon = line.IndexOf(':');
                    if (line.Length == 0 || sp < 0 || colon < sp) continue;
                    Entry e = new Entry { kind = line.Substring(0, sp), name = line.Substring(sp + 1, colon - sp - 1).Trim() };
                    if (e.kind == "scene")
                    {
                        int slash = e.name.IndexOf('/');
                        e.root = slash < 0 ? e.name : e.name.Substring(slash + 1);
                        if (slash >= 0) e.name = e.name.Substring(0, slash);
                    }
                    foreach (string t in line.Substring(colon + 1).Split(','))
                        if (t.Trim().Length > 0) e.types.Add(t.Trim());
                    table.Add(e);
                }
                return table;
            }
        }

        /// <summary>Element names for an empty serialized array/list field ("array TYPE.FIELD: N" or ": name, name...").</summary>
        internal static List<string> ArrayItems(Type type, string field)
        {
            List<string> names = new List<string>();
            for (Type t = type; t != null; t = t.BaseType)
            {
                Entry e = Find("array", t.FullName + "." + field);
                if (e == null) continue;
                int n;
                if (e.types.Count == 1 && int.TryParse(e.types[0], out n))
                    for (int i = 0; i < n; i++) names.Add(field + "_" + i);
                else names.AddRange(e.types);
                break;
            }
            return names;
        }

        /// <summary>Makes the blank children named by "path" entries under a scene root or prefab root.</summary>
        internal static void MakePaths(string name, GameObject root, bool pathsStartWithRoot)
        {
            foreach (Entry e in Table)
                if (e.kind == "path" && string.Equals(e.name, name, StringComparison.OrdinalIgnoreCase))
                    foreach (string p in e.types)
                    {
                        string rel = p, typeName = null;
                        int eq = rel.IndexOf('=');
                        if (eq >= 0) { typeName = rel.Substring(eq + 1).Trim(); rel = rel.Substring(0, eq).Trim(); }
                        if (pathsStartWithRoot)
                        {
                            int slash = rel.IndexOf('/');
                            if ((slash < 0 ? rel : rel.Substring(0, slash)) != root.name) continue;
                            rel = slash < 0 ? "" : rel.Substring(slash + 1);
                        }
                        Transform t = root.transform.Find(rel);
                        Type type = typeName == null ? null : ResolveType(typeName);
                        if (t != null && type != null && typeof(Component).IsAssignableFrom(type)) t.gameObject.GetComponent(type);
                    }
        }

        internal static Entry Find(string kind, string name)
        {
            foreach (Entry e in Table)
                if (e.kind == kind && string.Equals(e.name, name, StringComparison.OrdinalIgnoreCase)) return e;
            return null;
        }

        /// <summary>Resolves a type by full name (or a unique short name) over the loaded assemblies.</summary>
        internal static Type ResolveType(string name)
        {
            Type found;
            if (typeCache.TryGetValue(name, out found)) return found;
            found = Search(name);
            if (found == null && !loadedAll)
            {
                loadedAll = true;
                foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                {
                    try { Assembly.LoadFrom(dll); } catch (Exception) { }
                }
                found = Search(name);
            }
            if (found == null) Debug.LogError("AssetTable: type not found: " + name);
            typeCache[name] = found;
            return found;
        }

        static Type Search(string name)
        {
            Type shortMatch = null;
            int shortCount = 0;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name, false);
                if (t != null) return t;
                if (name.IndexOf('.') >= 0) continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type c in types)
                    if (c != null && c.Name == name && typeof(Object).IsAssignableFrom(c)) { shortMatch = c; shortCount++; }
            }
            return shortCount == 1 ? shortMatch : null;
        }

        static List<Type> Types(Entry e)
        {
            List<Type> list = new List<Type>();
            foreach (string n in e.types)
            {
                Type t = ResolveType(n);
                if (t != null) list.Add(t);
            }
            return list;
        }

        /// <summary>Builds (once) the blank asset for a prefab or resource entry: a GameObject outside the scene, or an art object.</summary>
        internal static Object Asset(Entry e, string rootName)
        {
            string key = e.kind + ":" + e.name;
            Object cached;
            if (cache.TryGetValue(key, out cached) && cached) return cached;
            List<Type> types = Types(e);
            Object result;
            if (types.Count == 1 && !typeof(Component).IsAssignableFrom(types[0]) && typeof(Object).IsAssignableFrom(types[0]))
                result = Placeholder(types[0], rootName);
            else
            {
                GameObject go = new GameObject(rootName);
                Hierarchy.RemoveRef(Hierarchy.roots, go);
                go.isAsset = true;
                go.blank = true;
                foreach (Type t in types)
                    if (typeof(Component).IsAssignableFrom(t)) go.AddComponent(t);
                MakePaths(e.name, go, false);
                result = go;
            }
            cache[key] = result;
            return result;
        }

        /// <summary>
        /// Builds one scene root from a scene entry (inactive while its components are added, then activated). A root
        /// named by a "keep" entry is kept across loads; while one lives, a later scene's root of that name is not built
        /// again and only its paths are added to the kept one.
        /// </summary>
        internal static GameObject BuildSceneRoot(Entry e)
        {
            bool keep = Find("keep", e.root) != null;
            GameObject kept = keep ? Hierarchy.Roots().Find(r => r.dontDestroyOnLoad && r.name == e.root) : null;
            if (kept != null) { MakePaths(e.name, kept, true); return kept; }
            List<Type> types = new List<Type>();
            foreach (Type t in Types(e))
                if (typeof(Component).IsAssignableFrom(t)) types.Add(t);
            GameObject root = Hierarchy.BuildBlank(e.root, null, types, 0, go => MakePaths(e.name, go, true));
            if (keep) Object.DontDestroyOnLoad(root);
            return root;
        }

        /// <summary>A blank art object (Sprite, Texture2D, AudioClip, Material, ...) standing in for missing art.</summary>
        internal static Object Placeholder(Type type, string name)
        {
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        /// <summary>Art and other plain assets (Sprite, Texture2D, AudioClip, Material, AssetBundleManifest...): placeholders when missing.</summary>
        internal static bool IsArt(Type t)
        {
            return typeof(Object).IsAssignableFrom(t) && !typeof(GameObject).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t)
                && !typeof(TextAsset).IsAssignableFrom(t) && !typeof(AssetBundle).IsAssignableFrom(t) && !t.IsAbstract;
        }

        internal static TextAsset LoadText(string path)
        {
            foreach (string ext in new[] { ".txt", ".json", ".bytes" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        /// <summary>A loaded asset as the asked type: itself, its root's component of that type, or null.</summary>
        internal static Object AsType(Object o, Type type)
        {
            if (type == null || type.IsInstanceOfType(o)) return o;
            return o is GameObject && typeof(Component).IsAssignableFrom(type) ? ((GameObject)o).GetComponent(type) : null;
        }

        static string LastSegment(string path) { int i = path.LastIndexOf('/'); return i < 0 ? path : path.Substring(i + 1); }

        internal static Object Load(string path, Type type)
        {
            Entry e = Find("resource", path);
            if (e != null) return AsType(Asset(e, LastSegment(path)), type);
            if (type == null || typeof(TextAsset).IsAssignableFrom(type))
            {
                TextAsset text = LoadText(path);
                if (text != null || type != null) return text;
            }
            if (type != null && IsArt(type))
            {
                string key = "art:" + type.Name + ":" + path;
                Object cached;
                if (!cache.TryGetValue(key, out cached)) cache[key] = cached = Placeholder(type, LastSegment(path));
                return cached;
            }
            return null;
        }
    }

    public static class Resources
    {
        /// <summary>Table entries give blank prefabs; TextAssets come from &lt;base dir&gt;/Resources; other art is a placeholder; else null.</summary>
        public static Object Load(string path) { return Assets.Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Assets.Load(path, typeof(T)) as T; }
    }

    public class Sprite : Object
    {
        Texture2D tex;
        Rect spriteRect;

        Sprite() { tex = new Texture2D(); spriteRect = new Rect(0, 0, tex.width, tex.height); }

        public Texture2D texture { get { return tex; } }
        public Rect rect { get { return spriteRect; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.tex = texture;
            s.spriteRect = rect;
            s.name = texture == null ? "" : texture.name;
            return s;
        }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        internal int w = 4, h = 4;
        public int width { get { return w; } }
        public int height { get { return h; } }
    }

    /// <summary>Keeps the bytes it is given; width/height are read from a PNG or JPEG header.</summary>
    public class Texture2D : Texture
    {
        byte[] data;

        internal Texture2D() { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { w = width; h = height; }

        public bool LoadImage(byte[] bytes)
        {
            data = bytes ?? new byte[0];
            ReadSize(data);
            return true;
        }

        void ReadSize(byte[] b)
        {
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                return;
            }
            if (b.Length < 4 || b[0] != 0xFF || b[1] != 0xD8) return;
            for (int i = 2; i + 8 < b.Length;)
            {
                if (b[i] != 0xFF) { i++; continue; }
                byte marker = b[i + 1];
                int len = (b[i + 2] << 8) | b[i + 3];
                if (marker >= 0xC0 && marker <= 0xC3)
                {
                    h = (b[i + 5] << 8) | b[i + 6];
                    w = (b[i + 7] << 8) | b[i + 8];
                    return;
                }
                i += 2 + len;
            }
        }

        public byte[] EncodeToPNG() { return data ?? new byte[0]; }
        public byte[] EncodeToJPG() { return data ?? new byte[0]; }
        public void Apply() { }
        public void ReadPixels(Rect source, int destX, int destY) { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
    }

    public class AudioClip : Object
    {
        AudioClip() { }
    }

    public class Material : Object
    {
        Material() { }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        TextAsset() { data = new byte[0]; }
        internal TextAsset(byte[] data) { this.data = data; }

        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
    }

    /// <summary>A bundle named after its file; its assets are built from the asset table's prefab entries.</summary>
    public class AssetBundle : Object
    {
        AssetBundle() { }

        public static AssetBundle LoadFromFile(string path)
        {
            return new AssetBundle { name = Path.GetFileNameWithoutExtension(path) };
        }

        public Object LoadAsset(string name, Type type)
        {
            Assets.Entry e = Assets.Find("prefab", this.name + "/" + name) ?? Assets.Find("prefab", name);
            if (e != null) return Assets.AsType(Assets.Asset(e, name), type);
            return Assets.IsArt(type) ? Assets.Placeholder(type, name) : null;
        }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest { asset = LoadAsset(name, type), done = true };
        }

    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundleManifest : Object
    {
        AssetBundleManifest() { }
        public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
    }
}
