// Unity engine stand-in: the player loop (Awake, OnEnable, Start, Update, LateUpdate, coroutines),
// scene loading, Instantiate/Destroy and the blank placeholders that stand for missing art.
// Unity messages are found by name through reflection, private or public, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float waitUntil;
        internal Coroutine waitFor;
        internal bool done;
    }

    /// <summary>The player loop and scene of the stand-in; the host drives it with Frame and LoadScene.</summary>
    public static class Engine
    {
        /// <summary>
        /// Frame passes this fixed step to Time.Advance on every call, while in Unity the step
        /// follows the length of each real frame.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        /// <summary>Builds the root objects of a scene by name: the host's scene table.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>How many elements a placeholder's null engine array or list gets.</summary>
        public static int PlaceholderArrayLength = 20;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Action> nextFrame = new List<Action>();
        private static string pendingScene;

        /// <summary>Clears the whole world: objects, prefs, time, input. For a fresh game in one process.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear(); kept.Clear(); coroutines.Clear(); destroyQueue.Clear(); nextFrame.Clear();
            pendingScene = null;
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Input.EndFrame();
            Resources.ClearCache();
        }

        internal static void Register(GameObject g) { if (!g.isAsset) objects.Add(g); }

        public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed).ToArray(); }

        /// <summary>A name, or a path "parent/child" ending at the object.</summary>
        internal static bool Matches(GameObject g, string path)
        {
            string[] parts = path.Split('/');
            Transform t = g.transform;
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != parts[i]) return false;
            return true;
        }

        internal static IEnumerable<Object> FindObjectsOfType(Type type)
        {
            foreach (GameObject g in SceneObjects())
            {
                if (!g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            }
        }

        // ---- messages ----

        private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        private static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methodCache.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) break;
            }
            methodCache[key] = m;
            return m;
        }

        /// <summary>Calls a Unity message; a coroutine-shaped one (IEnumerator) is started.</summary>
        internal static void CallMessage(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return;
            object r;
            try
            {
                r = m.Invoke(m.IsStatic ? null : c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // The exception is rethrown with its own stack trace and leaves Frame, so the rest
                // of that frame does not run; Unity logs an exception thrown from a script message
                // and goes on with the other scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return;
            }
            if (r is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
        }

        // ---- life cycle ----

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.isAsset || !c.gameObject.activeInHierarchy) return;
            Awake(c);
        }

        private static void Awake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            CallMessage(c, "Awake", null);
            if (c is Behaviour b && b.enabled && !c.destroyed) CallMessage(c, "OnEnable", null);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObject == null || !b.gameObject.activeInHierarchy || !b.awoken) return;
            CallMessage(b, b.enabled ? "OnEnable" : "OnDisable", null);
        }

        internal static void ActiveChanged(GameObject g, bool before)
        {
            if (g.isAsset) return;
            bool now = g.activeInHierarchy;
            if (before == now) return;
            foreach (Transform t in All(g.transform))
            {
                GameObject o = t.gameObject;
                if (!o.activeSelfValue) continue;
                foreach (Component c in o.components.ToArray())
                {
                    if (now)
                    {
                        if (!c.awoken) Awake(c);
                        else if (c is Behaviour b && b.enabled) CallMessage(c, "OnEnable", null);
                    }
                    else
                    {
                        if (c is Behaviour b && b.enabled && c.awoken) CallMessage(c, "OnDisable", null);
                        if (c is MonoBehaviour mb) StopAllCoroutines(mb);
                    }
                }
            }
        }

        private static IEnumerable<Transform> All(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToArray())
                foreach (Transform d in All(c)) yield return d;
        }

        // ---- frames ----

        /// <summary>Runs one frame: queued messages, Start, Update, coroutines, LateUpdate, destroys, scene load.</summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            Action[] queued = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action a in queued) a();

            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour b in live)
            {
                if (b.started || !b.isActiveAndEnabled || b.destroyed) continue;
                b.started = true;
                CallMessage(b, "Start", null);
            }
            foreach (MonoBehaviour b in live)
                if (b.started && b.isActiveAndEnabled && !b.destroyed) CallMessage(b, "Update", null);
            StepCoroutines();
            foreach (MonoBehaviour b in live)
                if (b.started && b.isActiveAndEnabled && !b.destroyed) CallMessage(b, "LateUpdate", null);

            Object[] doomed = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object d in doomed) DestroyNow(d);
            Input.EndFrame();
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                    list.AddRange(g.components.OfType<MonoBehaviour>());
            return list;
        }

        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void Wait(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end - 0.0001f) Frame();
        }

        /// <summary>Queues an action for the start of the next frame (how the Android side answers).</summary>
        public static void Post(Action a) { nextFrame.Add(a); }

        // ---- scenes ----

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Destroys every object not kept with DontDestroyOnLoad, then builds the named scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null && !kept.Contains(g)) DestroyNow(g);
            if (SceneBuilder != null) SceneBuilder(name);
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            // Marking a child here keeps its whole root hierarchy through scene loads, while
            // Unity's DontDestroyOnLoad works only on root objects and leaves a child to be
            // destroyed with its scene.
            if (g != null) kept.Add(g.transform.root.gameObject);
        }

        // ---- destroy ----

        /// <summary>Destroys the object at the end of the frame, as Unity does.</summary>
        internal static void Destroy(Object obj)
        {
            if (!Object.IsNull(obj)) destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject g)
            {
                bool wasActive = g.activeInHierarchy;
                foreach (Transform c in g.transform.children.ToArray()) DestroyNow(c.gameObject);
                foreach (Component c in g.components.ToArray()) DestroyComponent(c, wasActive);
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                g.destroyed = true;
                objects.Remove(g);
                kept.Remove(g);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                DestroyComponent(c, c.gameObject != null && c.gameObject.activeInHierarchy);
                c.gameObject?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb) StopAllCoroutines(mb);
            if (active && c.awoken && c is Behaviour b && b.enabled) CallMessage(c, "OnDisable", null);
            if (c.awoken) CallMessage(c, "OnDestroy", null);
            c.destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            if (routine == null) { co.done = true; return co; }
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co) { if (co != null) { co.done = true; coroutines.Remove(co); } }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToArray()) StopCoroutine(co);
        }

        private static bool OwnerAlive(Coroutine co)
        {
            MonoBehaviour o = co.owner;
            if (ReferenceEquals(o, null) || o.gameObject == null) return !ReferenceEquals(o, null) && !o.destroyed;
            return !o.destroyed && o.gameObject.activeInHierarchy;
        }

        private static void StepCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (!OwnerAlive(co)) { StopCoroutine(co); continue; }
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (Time.time < co.waitUntil) continue;
                co.waitFor = null;
                Step(co);
            }
        }

        private static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext())
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                else if (y is Coroutine c) co.waitFor = c;
                else if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        // ---- instantiate ----

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original is null ? null : original.ShallowCopy();
            Vector3 p = src.isAsset ? src.transform.localPosition : src.transform.position;
            return Clone(original, parent, p, Quaternion.Euler(src.transform.localEulerAngles));
        }

        internal static Object Clone(Object original, Transform parent, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original.ShallowCopy();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Value is Component c && !(c is Transform)) Remap((Component)pair.Key, c, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            // The position is set in world space after parenting, so a copy made with a parent but
            // no position lands at the source's position whatever the parent. Unity's
            // Instantiate(original, parent) places the copy relative to the parent by default.
            copy.transform.position = position;
            // The rotation is applied as local Euler angles, while Unity's Instantiate with a
            // position and rotation sets the world rotation; the two differ only under a rotated
            // parent.
            copy.transform.localEulerAngles = rotation.eulerAngles;
            if (copy.activeInHierarchy)
                foreach (Transform t in All(copy.transform))
                    if (t.gameObject.activeInHierarchy)
                        foreach (Component c in t.gameObject.components.ToArray()) Awake(c);
            return original is GameObject ? copy : map[original];
        }

        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name, false);
            g.activeSelfValue = src.activeSelfValue;
            g.tag = src.tag;
            g.layer = src.layer;
            g.placeholder = src.placeholder;
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localScale = src.transform.localScale;
            g.transform.localEulerAngles = src.transform.localEulerAngles;
            ((RectTransform)g.transform).sizeDelta = ((RectTransform)src.transform).sizeDelta;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)c.ShallowCopy();
                n.gameObject = g;
                n.awoken = n.started = false;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.SetParent(g.transform, false);
            }
            return g;
        }

        private static void Remap(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = to.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    object v = f.GetValue(to);
                    if (v is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out Object m)) f.SetValue(to, m);
                    else if (v is Array arr && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array na = (Array)arr.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) na.SetValue(me, i);
                        f.SetValue(to, na);
                    }
                    else if (v is IList list && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
                    {
                        IList nl = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
                        f.SetValue(to, nl);
                    }
                }
            }
        }

        // ---- placeholders ----

        /// <summary>A blank placeholder object (missing art): it answers GetComponent for any component type.</summary>
        public static GameObject Placeholder(string name, bool asset)
        {
            GameObject g = new GameObject(name, asset);
            g.placeholder = true;
            return g;
        }

        private static bool IsEngineType(Type t)
        {
            return t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && typeof(Object).IsAssignableFrom(t);
        }

        /// <summary>Fills the null public engine-typed fields of a component added to a placeholder.</summary>
        internal static void FillPlaceholder(Component c)
        {
            GameObject owner = c.gameObject;
            if (c is IPlaceholderArt art) art.FillArt();
            if (IsEngineType(c.GetType())) return;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                Type ft = f.FieldType;
                if (IsEngineType(ft)) f.SetValue(c, Blank(ft, f.Name, owner));
                else if (ft.IsArray && IsEngineType(ft.GetElementType()))
                {
                    Array a = Array.CreateInstance(ft.GetElementType(), PlaceholderArrayLength);
                    for (int i = 0; i < a.Length; i++) a.SetValue(Blank(ft.GetElementType(), f.Name + "_" + i, owner), i);
                    f.SetValue(c, a);
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsEngineType(ft.GetGenericArguments()[0]))
                {
                    IList l = (IList)Activator.CreateInstance(ft);
                    for (int i = 0; i < PlaceholderArrayLength; i++) l.Add(Blank(ft.GetGenericArguments()[0], f.Name + "_" + i, owner));
                    f.SetValue(c, l);
                }
            }
        }

        private static Object Blank(Type t, string name, GameObject owner)
        {
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject child = Placeholder(name, owner.isAsset);
                child.transform.SetParent(owner.transform, false);
                if (t == typeof(GameObject)) return child;
                if (t == typeof(Transform) || t == typeof(RectTransform)) return child.transform;
                return t.IsAbstract ? null : child.GetComponent(t);
            }
            if (t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null) return null;
            Object o = (Object)Activator.CreateInstance(t);
            o.name = name;
            return o;
        }
    }

    /// <summary>A stand-in component that shows blank art of its own when placed on a placeholder.</summary>
    internal interface IPlaceholderArt
    {
        void FillArt();
    }
}
