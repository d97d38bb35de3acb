// Stand-in for the Unity engine (not Unity's code): the host side, what the engine itself does and no script calls.
// It keeps the world, runs the frame, loads the scenes that the host registers and holds the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string activeScene = "", sceneToLoad;

        public static bool QuitRequested => Application.quit;

        // clears the whole world: objects, scenes, time, input and physics
        public static void Reset()
        {
            objects.Clear(); doomed.Clear(); routines.Clear(); scenes.Clear();
            activeScene = ""; sceneToLoad = null; Application.quit = false;
            Time.time = 0; Time.timeScale = 1;
            Input.Clear();
            Physics2D.Clear();
        }

        // keeps a prefab out of the scene: no frame runs it and Find does not see it
        public static GameObject Prefab(GameObject asset)
        {
            asset.asset = true;
            return asset;
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;
        public static void Press(string buttonOrKey) => Input.held.Add(buttonOrKey);
        public static void Release(string buttonOrKey) => Input.held.Remove(buttonOrKey);
        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;
        public static void SetMouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

        internal static List<GameObject> Live() => objects.Where(g => g.Live).ToList();

        public static void Frame()
        {
            Input.NextFrame();
            Time.time += Time.deltaTime;
            for (bool any = true; any;)
            {
                any = false;
                // Each behaviour gets Awake and then Start before the next behaviour is woken,
                // unlike Unity, where all the Awake calls of objects loaded together run before
                // any Start.
                foreach (var b in Behaviours().Where(b => !b.started))
                {
                    Awake(b);
                    b.started = any = true;
                    Call(b, "Start");
                }
            }
            // Exactly one FixedUpdate and one physics step run per frame whenever time runs,
            // unlike Unity, which runs as many fixed steps as the elapsed game time covers, none
            // or several.
            if (Time.timeScale > 0)
            {
                CallAll("FixedUpdate");
                Physics2D.Step();
            }
            CallAll("Update");
            foreach (var r in routines.ToList())
            {
                if (r.owner.Gone || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (!(r.routine.Current is WaitForSeconds w && Time.time < w.until) && !r.routine.MoveNext()) routines.Remove(r);
            }
            foreach (var g in doomed.ToList()) Kill(g);
            doomed.Clear();
            if (sceneToLoad != null) Load();
        }

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void CallAll(string method)
        {
            foreach (var b in Behaviours())
                if (b.started && b.enabled && b.gameObject.Live) Call(b, method);
        }

        static void Call(MonoBehaviour b, string method)
        {
            var m = b.GetType().GetMethod(method, Flags, Type.EmptyTypes);
            if (m != null) Invoke(b, m, null);
        }

        internal static void Invoke(object target, MethodInfo method, object[] args)
        {
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        static void Kill(GameObject g)
        {
            g.dead = true;
            objects.Remove(g);
            foreach (var child in g.transform.children) Kill(child.gameObject);
        }

        static void Load()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (var g in objects.ToList())
                if (g.InScene && !g.Root.kept) Kill(g);
            activeScene = name;
            if (scenes.TryGetValue(name, out var build)) build();
        }

        // copies the original with its components and children; fields that referred inside it refer to the copy
        internal static GameObject Copy(GameObject original, Vector3? position)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(original, null, map);
            if (position is Vector3 p) copy.transform.position = p;
            var components = map.Values.OfType<Component>().ToList();
            foreach (var c in components)
                for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(Flags | BindingFlags.DeclaredOnly))
                        field.SetValue(c, Remap(field.GetValue(c), map));
            if (copy.Live) components.ForEach(Awake);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            foreach (var c in original.components.Skip(1))
            {
                var clone = c.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in original.transform.children.ToList()) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case Object o when map.TryGetValue(o, out var mapped):
                    return mapped;
                case Array array when typeof(Object).IsAssignableFrom(array.GetType().GetElementType()):
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                    return copy;
                case Events.UnityEventBase e:
                    var rewired = (Events.UnityEventBase)Activator.CreateInstance(e.GetType());
                    // Listeners added with AddListener are copied and retargeted to the copy here,
                    // unlike Unity, where Instantiate does not carry over listeners added at
                    // runtime.
                    foreach (var call in e.calls) rewired.calls.Add(Delegate.CreateDelegate(call.GetType(), Remap(call.Target, map), call.Method));
                    return rewired;
                default:
                    return value;
            }
        }
    }
}
