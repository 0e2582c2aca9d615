// Stand-in for the Unity engine (Resources, ScriptableObject): plain stand-in reading the game's
// assets as JSON from Resources/<path>.json next to the program (src/Resources, copied to the
// output). A ScriptableObject asset is a JSON object of its serialized fields ("m_Script" names
// the class when the requested type is a base class). A prefab is a JSON list of GameObjects:
// {"name", "parent" (path), "active", "components": [{"type", "fields": {...}}]}; a field that
// references an object of the same prefab holds its path. Art is a blank placeholder with a name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            FieldSerializer.InitializeFields(instance);
            Engine.Send(instance, "Awake");
            Engine.Send(instance, "OnEnable");
            return instance;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void ClearCache() => cache.Clear();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            var asset = LoadAsset(path, type);
            if (asset is GameObject prefab && typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        public static T[] LoadAll<T>(string folder) where T : Object
        {
            var directory = Path.Combine(Root, folder);
            if (!Directory.Exists(directory)) return new T[0];
            return Directory.GetFiles(directory, "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Path.GetRelativePath(Root, f)[..^5].Replace('\\', '/'))
                .Select(p => Load<T>(p)).Where(a => a != null).ToArray();
        }

        /// <summary>
        /// The asset is loaded at once, so the request is already done when returned, while Unity's
        /// request finishes over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest(Load<T>(path));

        /// <summary>
        /// Does nothing and returns nothing in this stub; Unity's frees unreferenced assets and
        /// returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        static Object LoadAsset(string path, Type type)
        {
            path = path.Trim('/');
            if (cache.TryGetValue(path, out var cached)) return cached;
            var file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file)) return null;
            var json = JToken.Parse(File.ReadAllText(file));
            bool prefabType = type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type);
            if (json is JArray && !prefabType) return null;
            // An asset that does not name its class cannot be read as an abstract type.
            if (json is JObject && json["m_Script"] == null && type.IsAbstract) return null;
            Object asset;
            if (json is JArray list) asset = LoadPrefab(list);
            else if (typeof(ScriptableObject).IsAssignableFrom(type) || json["m_Script"] != null) asset = LoadScriptableObject((JObject)json, type);
            else if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) return null;
            else asset = (Object)Activator.CreateInstance(type == typeof(Object) ? typeof(TextAsset) : type, true);
            asset.name = Path.GetFileName(path);
            return cache[path] = asset;
        }

        static ScriptableObject LoadScriptableObject(JObject json, Type requested)
        {
            var type = json["m_Script"] != null ? FindType((string)json["m_Script"]) : requested;
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            FieldSerializer.InitializeFields(instance);
            json.Remove("m_Script");
            JsonConvert.PopulateObject(json.ToString(), instance, FieldSerializer.Settings());
            Engine.Send(instance, "OnEnable");
            return instance;
        }

        static GameObject LoadPrefab(JArray list)
        {
            var objects = new Dictionary<string, GameObject>();
            var pending = new List<(Component component, JObject fields)>();
            Engine.loadingAsset = true;
            try
            {
                foreach (JObject entry in list)
                {
                    var go = new GameObject((string)entry["name"]);
                    go.activeSelfValue = (bool?)entry["active"] ?? true;
                    var parent = (string)entry["parent"];
                    if (parent != null) go.transform.SetParent(objects[parent].transform, false);
                    if (entry["position"] is JArray p) go.transform.localPosition = new Vector3((float)p[0], (float)p[1], p.Count > 2 ? (float)p[2] : 0f);
                    objects[parent == null ? go.name : parent + "/" + go.name] = go;
                    foreach (JObject c in entry["components"] ?? new JArray())
                    {
                        var type = FindType((string)c["type"]);
                        var component = type == typeof(Transform) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
                        if (c["enabled"] != null) ((Behaviour)component).enabled = (bool)c["enabled"];
                        if (c["fields"] is JObject fields) pending.Add((component, fields));
                    }
                }
            }
            finally { Engine.loadingAsset = false; }

            Object Resolve(string path, Type type)
            {
                if (!objects.TryGetValue(path, out var go)) return Load(path, type);
                return type == typeof(GameObject) ? go : typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
            }
            foreach (var (component, fields) in pending)
                JsonConvert.PopulateObject(fields.ToString(), component, FieldSerializer.Settings(Resolve));
            return objects.Values.First();
        }

        /// <summary>The game's and the stand-ins' types are searched before any other assembly's.</summary>
        internal static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).OrderBy(a => IsGameAssembly(a) ? 0 : 1).SelectMany(SafeTypes)
                .FirstOrDefault(t => t.FullName == name || t.Name == name)
            ?? throw new InvalidOperationException("Unknown type in asset: " + name);

        static bool IsGameAssembly(System.Reflection.Assembly assembly) =>
            assembly == typeof(Resources).Assembly || assembly.GetReferencedAssemblies().Any(r => r.Name == typeof(Resources).Assembly.GetName().Name);

        static IEnumerable<Type> SafeTypes(System.Reflection.Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }

    public class TextAsset : Object
    {
        /// <summary>
        /// Always empty here, because no load fills it; in Unity it holds the contents of the asset
        /// file.
        /// </summary>
        public string text { get; set; } = "";
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        /// <summary>
        /// A handler added after completion is never called in this stub, while Unity calls such a
        /// handler at once.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; progress = 1f; completed?.Invoke(this); }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; }
        internal ResourceRequest(Object asset) { this.asset = asset; isDone = true; progress = 1f; }
    }
}
