// Stand-in-only part of the Unity engine stand-in: the frame loop and object lifecycle that the
// Unity player runs. The host calls Boot(), Frame(seconds) and Run(seconds); tests call Reset()
// between cases. Awake/OnEnable/Start/Update/LateUpdate/FixedUpdate/OnDisable/OnDestroy, coroutines,
// Invoke, SendMessage and Destroy behave as in Unity (messages found by name through reflection).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool loadingAsset;
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float time, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object target, float time)> pendingDestroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        public const float DefaultFrameSeconds = 1f / 60f;

        /// <summary>
        /// Runs every [RuntimeInitializeOnLoadMethod] of the game: BeforeSceneLoad ones once the
        /// first scene (when one is named) is active, the others after it is loaded.
        /// </summary>
        public static void Boot(string firstScene = null)
        {
            var methods = RuntimeInitializeMethods().ToList();
            // As in Unity, BeforeSceneLoad runs once the first scene is active but before it is announced.
            Action beforeSceneLoad = () =>
            {
                foreach (var m in methods.Where(m => m.type == RuntimeInitializeLoadType.BeforeSceneLoad)) m.method.Invoke(null, null);
            };
            if (firstScene == null) beforeSceneLoad();
            else
            {
                SceneManager.LoadScene(firstScene);
                SceneManager.ProcessPendingLoad(beforeSceneLoad);
            }
            // SubsystemRegistration, AfterAssembliesLoaded and BeforeSplashScreen methods also run
            // here, after the scene and alongside the AfterSceneLoad ones. Unity runs those three
            // before any BeforeSceneLoad method.
            foreach (var m in methods.Where(m => m.type != RuntimeInitializeLoadType.BeforeSceneLoad)) m.method.Invoke(null, null);
        }

        static IEnumerable<(MethodInfo method, RuntimeInitializeLoadType type)> RuntimeInitializeMethods()
        {
            try { Assembly.Load("Game"); } catch (System.IO.IOException) { }
            var engine = typeof(Engine).Assembly.GetName().Name;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic || !assembly.GetReferencedAssemblies().Any(r => r.Name == engine)) continue;
                Type[] types;
                try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types)
                    foreach (var method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var attribute = method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (attribute != null) yield return (method, attribute.loadType);
                    }
            }
        }

        /// <summary>Runs frames of 1/60 s until the given seconds have passed.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / DefaultFrameSeconds));
            for (int i = 0; i < frames; i++) Frame(DefaultFrameSeconds);
        }

        /// <summary>One frame of the player loop, lasting the given unscaled seconds.</summary>
        public static void Frame(float seconds = DefaultFrameSeconds)
        {
            Time.Advance(seconds);
            SceneManager.ProcessPendingLoad();
            foreach (var b in behaviours.ToList())
                if (!b.started && !b.destroyed && b.awoken && b.isActiveAndEnabled)
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine);
                }
            // FixedUpdate is sent exactly once per frame, whatever the frame's length. Unity runs
            // it once per fixed timestep, so a frame may get zero, one or several calls.
            UpdatePhase("FixedUpdate");
            UpdatePhase("Update");
            RunInvokes();
            RunCoroutines(false);
            UpdatePhase("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
        }

        /// <summary>Raised by Reset, so other stand-ins drop their state too.</summary>
        public static event Action Resetting;

        /// <summary>Destroys every object and clears time, scenes and pending work (for tests).</summary>
        public static void Reset()
        {
            Resetting?.Invoke();
            foreach (var go in roots.ToList()) DestroyNow(go);
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear();
            Resources.ClearCache();
            PlayerPrefs.Reload();
            SceneManager.Reset();
            Time.Reset();
        }

        static void UpdatePhase(string message)
        {
            foreach (var b in behaviours.ToList())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, message);
        }

        // ---- components and activation ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var required in new[] { require.m_Type0, require.m_Type1 })
                    if (required != null && go.GetComponent(required) == null) AddComponent(go, required);
            if (type == typeof(RectTransform)) return go.UseRectTransform();
            var component = (Component)Activator.CreateInstance(type, true);
            FieldSerializer.InitializeFields(component);
            component.gameObject = go;
            go.components.Add(component);
            if (component is Behaviour b && !go.isAsset) behaviours.Add(b);
            if (!go.isAsset && go.activeInHierarchy) Wake(component);
            return component;
        }

        static void Wake(Component c)
        {
            if (!c.awoken && !c.destroyed)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelfValue == value) return;
            bool wasActive = go.activeInHierarchy;
            go.activeSelfValue = value;
            HierarchyActivationChanged(go, wasActive);
        }

        internal static void HierarchyActivationChanged(GameObject go, bool wasActive)
        {
            if (go.isAsset || go.destroyed || wasActive == go.activeInHierarchy) return;
            foreach (var g in Subtree(go).Where(g => g.activeSelf).ToList())
            {
                if (!g.activeInHierarchy && !wasActive) continue;
                foreach (var c in g.components.ToList())
                {
                    if (wasActive)
                    {
                        if (c is Behaviour b && b.enabled && c.awoken) Send(c, "OnDisable");
                        if (c is MonoBehaviour mb) StopCoroutines(mb, _ => true);
                    }
                    else Wake(c);
                }
            }
        }

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var g in Subtree(child.gameObject)) yield return g;
        }

        internal static IEnumerable<GameObject> AllGameObjects() => roots.ToList().SelectMany(Subtree).Where(g => !g.destroyed);

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive) =>
            AllGameObjects().Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)
                    && (includeInactive || !(c is Behaviour b) || b.enabled));

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
            return methodCache[(type, name)] = list.ToArray();
        }

        /// <summary>Calls the named method on the component, with the value when it takes one.</summary>
        internal static object Send(object target, string name, object value = null, bool hasValue = false) =>
            TrySend(target, name, value, hasValue, out var result) ? result : null;

        static bool TrySend(object target, string name, object value, bool hasValue, out object result)
        {
            result = null;
            var methods = Methods(target.GetType(), name);
            var method = methods.FirstOrDefault(m => m.GetParameters().Length == (hasValue ? 1 : 0)) ?? methods.FirstOrDefault();
            if (method == null) return false;
            var args = method.GetParameters().Length == 1 ? new[] { value } : null;
            try { result = method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static void SendMessage(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var go in targets.ToList())
                foreach (var c in go.components.ToList())
                    if (!c.destroyed && (!(c is Behaviour b) || b.enabled || true))
                        received |= TrySend(c, name, value, true, out _);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- destruction ----

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            pendingDestroys.Add((obj, Time.time + t));
        }

        static void RunDestroys()
        {
            var due = pendingDestroys.Where(p => p.time <= Time.time).ToList();
            pendingDestroys.RemoveAll(p => p.time <= Time.time);
            foreach (var p in due) DestroyNow(p.target);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            // A Transform skips the component branch below and is only flagged destroyed by the
            // last line. Unity refuses to destroy a Transform and logs an error.
            if (obj is GameObject go)
            {
                if (go.isAsset) return;
                // As in Unity, the whole hierarchy is disabled before any of it is destroyed.
                var doomed = Subtree(go).Reverse().SelectMany(g => g.components.Select(c => (g, c))).ToList();
                if (go.activeInHierarchy)
                    foreach (var (g, c) in doomed)
                        if (g.activeInHierarchy && c is Behaviour b && b.enabled && c.awoken && !c.destroyed) Send(c, "OnDisable");
                foreach (var (g, c) in doomed) DestroyComponent(c, false);
                foreach (var g in Subtree(go).ToList()) g.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c.gameObject.isAsset) return;
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (active && c is Behaviour b && b.enabled && c.awoken) Send(c, "OnDisable");
            if (c.awoken) Send(c, "OnDestroy");
            if (c is MonoBehaviour mb) { StopCoroutines(mb, _ => true); CancelInvoke(mb, null); }
            c.destroyed = true;
            if (c is Behaviour behaviour) behaviours.Remove(behaviour);
        }

        /// <summary>Destroys every scene object not kept by DontDestroyOnLoad.</summary>
        internal static void UnloadSceneObjects()
        {
            foreach (var go in roots.Where(g => !g.persistent).ToList()) DestroyNow(go);
        }

        // ---- instantiation ----

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                FieldSerializer.CopyFields(so, copy, x => x);
                copy.name = so.name + "(Clone)";
                return copy;
            }
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = CloneHierarchy(source, parent, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                FieldSerializer.CopyFields(pair.Key, pair.Value, x => x is Object o && map.TryGetValue(o, out var m) ? m : x);
            if (clone.activeInHierarchy)
                foreach (var g in Subtree(clone).Where(g => g.activeInHierarchy).ToList())
                    foreach (var c in g.components.ToList()) Wake(c);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelfValue = false;
            if (source.transform is RectTransform) go.UseRectTransform();
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                FieldSerializer.InitializeFields(copy);
                copy.gameObject = go;
                go.components.Add(copy);
                if (copy is Behaviour b) { behaviours.Add(b); b.enabled = ((Behaviour)c).enabled; }
                map[c] = copy;
            }
            foreach (var child in source.transform.children.ToList()) CloneHierarchy(child.gameObject, go.transform, map);
            go.activeSelfValue = source.activeSelf;
            return go;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            var coroutine = new Coroutine(owner, routine) { MethodName = methodName };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return coroutine;
            }
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner && match(c)).ToList()) c.Stop();
            coroutines.RemoveAll(c => c.Done);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
                if (!c.Done && (!endOfFrame || c.AtEndOfFrame) && c.Ready(endOfFrame)) c.Step();
            coroutines.RemoveAll(c => c.Done);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add((owner, method, Time.time + time, rate));

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (var call in invokes.ToList())
            {
                if (call.time > Time.time || !invokes.Contains(call)) continue;
                invokes.Remove(call);
                if (call.owner.destroyed) continue;
                if (call.rate >= 0) invokes.Add((call.owner, call.method, call.time + Math.Max(call.rate, 0.0001f), call.rate));
                Send(call.owner, call.method);
            }
        }
    }
}
