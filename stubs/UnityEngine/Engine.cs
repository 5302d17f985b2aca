// Stand-in for the game engine's player loop (UnityEngine): scene loading through builders that the
// host registers, the lifecycle (Awake, Start, Update), Invoke, coroutines and the Animator's
// end-of-clip events, one frame at a time as the host steps it. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Networking;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Call
        {
            public MonoBehaviour owner; public string method; public float due; public float repeat;
            public Call(MonoBehaviour owner, string method, float due, float repeat) { this.owner = owner; this.method = method; this.due = due; this.repeat = repeat; }
        }

        internal sealed class Routine
        {
            public MonoBehaviour owner; public IEnumerator it; public float resume;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static string scene_name = "";
        internal static string pending_scene;
        internal static KeyCode? key_down;
        static bool building;

        // The frame's fixed time step.
        public const float frame_time = 1f / 60f;

        public static IEnumerable<GameObject> live_objects { get { return objects.ToList(); } }

        public static bool is_kept(GameObject go)
        {
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            return go.kept;
        }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        // Forgets every object, call and setting, as a fresh start of the player does.
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            scenes.Clear();
            scene_name = "";
            pending_scene = null;
            key_down = null;
            Time.time = 0;
            PlayerPrefs.values = null;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        // Keeps an object (a prefab) out of the scene: it gets no lifecycle and only its copies play.
        public static void Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
        }

        // One frame: a scene load asked for between frames, time, Start, Update, due Invoke calls, coroutine steps
        // and animator events; a key pressed by the host is down for this frame only.
        public static void Frame(KeyCode? key = null)
        {
            key_down = key;
            if (pending_scene != null) load_pending();
            Time.deltaTime = frame_time;
            Time.time += frame_time;
            foreach (MonoBehaviour b in playing())
                if (b.awoken && !b.started) { b.started = true; call(b, "Start"); }
            foreach (MonoBehaviour b in playing())
                if (b.started && b.enabled && !b.is_destroyed) call(b, "Update");
            foreach (Call c in invokes.ToList())
            {
                if (c.owner.is_destroyed) { invokes.Remove(c); continue; }
                if (c.due > Time.time + 0.0001f) continue;
                if (c.repeat > 0) c.due += c.repeat; else invokes.Remove(c);
                call(c.owner, c.method);
            }
            WWW.wait_all();
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.is_destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                object wait = r.it.Current;
                bool ready = wait is WaitForSeconds ? Time.time + 0.0001f >= r.resume : !(wait is CustomYieldInstruction y && y.keepWaiting);
                if (ready && !step(r)) routines.Remove(r);
            }
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (Animator a in go.components.OfType<Animator>().ToList())
                        if (a.enabled && (a.elapsed += frame_time) >= a.clip_length - 0.0001f)
                        {
                            a.elapsed = 0;
                            go.SendMessage(a.clip_event);
                        }
            key_down = null;
            // A load asked for in this frame is done before the next one starts.
            if (pending_scene != null) load_pending();
        }

        static List<MonoBehaviour> playing()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        static void load_pending()
        {
            string name = pending_scene;
            pending_scene = null;
            foreach (GameObject go in objects.ToList())
                if (!is_kept(go)) { go.destroyed = true; objects.Remove(go); }
            scene_name = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject go in objects.ToList()) wake(go);
        }

        // Awake for the behaviours of an active object, once, unless a scene is still being built.
        internal static void wake(GameObject go)
        {
            if (building || !objects.Contains(go) || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour && !c.awoken) { c.awoken = true; call(c, "Awake"); }
            foreach (Transform child in go.transform.children.ToList()) wake(child.gameObject);
        }

        internal static bool step(Routine r)
        {
            try
            {
                if (!r.it.MoveNext()) return false;
                if (r.it.Current is WaitForSeconds w) r.resume = Time.time + w.seconds;
                return true;
            }
            catch (Exception e) { Debug.LogException(e); return false; }
        }

        // Calls a method by name, of any visibility; an exception goes to the log and play goes on.
        public static void call(object target, string name, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name, args.Length), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[(type, name, args.Length)] = m;
            }
            if (m == null) return;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static IEnumerable<FieldInfo> fields(Type type)
        {
            for (Type t = type; t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static bool serialized(FieldInfo f) { return f.IsPublic || f.IsDefined(typeof(SerializeField)); }

        // The serializer's defaults: null strings, lists and arrays of a component become "" or empty.
        internal static void serializer_defaults(Component c)
        {
            foreach (FieldInfo f in fields(c.GetType()))
            {
                if (!serialized(f) || f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        // A deep copy of an object, its children and its components' field values, named NAME(Clone);
        // references inside the copied hierarchy point at the copy.
        internal static GameObject clone(GameObject source)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = copy_tree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (!(pair.Key is Component from) || from is Transform) continue;
                foreach (FieldInfo f in fields(from.GetType()))
                {
                    object value = f.GetValue(from);
                    if (value is IList list && value.GetType().IsGenericType)
                    {
                        IList fresh = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list) fresh.Add(item != null && map.TryGetValue(item, out object m) ? m : item);
                        value = fresh;
                    }
                    else if (value != null && map.TryGetValue(value, out object mapped)) value = mapped;
                    f.SetValue(pair.Value, value);
                }
            }
            return copy;
        }

        static GameObject copy_tree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform, true);
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component fresh = (Component)Activator.CreateInstance(c.GetType(), true);
                fresh.go = copy;
                copy.components.Add(fresh);
                map[c] = fresh;
            }
            foreach (Transform child in source.transform.children)
                copy_tree(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // The load is done at the end of this frame, or at the start of the next when asked for between frames.
        public static void LoadScene(string sceneName) { Engine.pending_scene = sceneName; }

        public static Scene GetActiveScene() { return new Scene { name = Engine.scene_name }; }
    }
}
