// Stand-in for the game engine's object model (UnityEngine): objects, components and the scene
// hierarchy, with the engine's "fake null" for destroyed objects. Not the engine: it lets the
// game's scripts run under the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        internal virtual bool is_destroyed { get { return destroyed; } }

        // The engine's "fake null": a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = (object)a == null || a.is_destroyed;
            bool b_null = (object)b == null || b.is_destroyed;
            if (a_null || b_null) return a_null && b_null;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            GameObject copy = Engine.clone(source);
            copy.transform.position = position;
            Engine.wake(copy);
            return original is Component ? copy.GetComponent(original.GetType()) as T : copy as T;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            go.kept = true;
        }

        // The object and its children leave the scene at once, with no Start or Update to come.
        public static void Destroy(Object obj)
        {
            // A Component passed here throws InvalidCastException, since only a GameObject is
            // accepted, whereas Unity's Destroy removes just that component.
            GameObject go = (GameObject)obj;
            go.destroyed = true;
            Engine.objects.Remove(go);
            foreach (Transform child in go.transform.children) Destroy(child.gameObject);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && go.GetComponent(type) is Component c) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)), true)
        {
            foreach (Type t in components)
                if (t != typeof(RectTransform)) AddComponent(t);
        }

        internal GameObject(string name, bool rect, bool live)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.go = this;
            components.Add(transform);
            if (live) Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.serializer_defaults(c);
            Engine.wake(this);
            return c;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        // Calls the named method, of any visibility, on each behaviour of this object.
        public void SendMessage(string methodName)
        {
            // A method that no behaviour has is skipped without a word here, while Unity's
            // SendMessage logs an error when nothing receives it.
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour) Engine.call(c, methodName);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        internal override bool is_destroyed { get { return go == null || go.destroyed; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        // Translation only: a child's position is its parent's position plus its local position.
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            // Neither this setter nor SetActive calls the scripts' OnEnable or OnDisable here, as
            // Unity does when a behaviour or its object is switched on or off.
            set { bool was = _enabled; _enabled = value; if (value && !was) on_enable(); }
        }

        internal virtual void on_enable() { }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Call(this, methodName, Time.time + time, 0)); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Call(this, methodName, Time.time + time, repeatRate));
        }

        // Runs the routine up to its first yield at once, then one step a frame when its wait is over.
        public void StartCoroutine(IEnumerator routine)
        {
            // StartCoroutine returns nothing here, where Unity returns a Coroutine handle that
            // StopCoroutine can take.
            Engine.Routine r = new Engine.Routine { owner = this, it = routine };
            if (Engine.step(r)) Engine.routines.Add(r);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
