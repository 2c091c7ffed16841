// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform) and its player loop (Engine), which the host drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;
        public virtual string name { get; set; }
        internal virtual bool Dead => dead;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        internal virtual void Kill() => dead = true;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!(obj is null)) Engine.doomed.Add(obj);
        }
        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject can be copied here: passing a Component throws, unlike Unity,
            // which copies the component's whole object and returns the matching component.
            GameObject copy = (original as GameObject).Copy(parent);
            copy.name = original.name + "(Clone)";
            return copy as T;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A new root object; a RectTransform among the components takes the Transform's place.</summary>
        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            Engine.roots.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            comps.Add(component);
            return component;
        }

        /// <summary>Active objects only; "a/b" is a path from a root.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject root in Engine.roots.Where(g => g.activeSelf && g.name == parts[0]))
            {
                Transform t = root.transform;
                foreach (string part in parts.Skip(1))
                    t = t?.children.FirstOrDefault(c => c.name == part && c.gameObject.activeSelf);
                if (!(t is null)) return t.gameObject;
            }
            return null;
        }

        internal IEnumerable<GameObject> Tree(bool activeOnly) => activeOnly && !activeSelf ? Enumerable.Empty<GameObject>()
            : new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree(activeOnly)));

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = (GameObject)MemberwiseClone();
            copy.comps = comps.Select(c => c.CopyTo(copy)).ToList();
            copy.transform = (Transform)copy.comps[0];
            copy.transform.children = new List<Transform>();
            copy.transform.p = null;
            copy.transform.parent = parent;
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }

        internal override void Kill()
        {
            if (transform.parent is null) Engine.roots.Remove(this);
            else transform.parent.children.Remove(transform);
            foreach (GameObject g in Tree(false)) g.dead = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        internal override bool Dead => dead || gameObject.Dead;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        internal override void Kill()
        {
            dead = true;
            gameObject.comps.Remove(this);
        }

        // The copy keeps the field values; its events start with no listeners.
        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            for (Type type = GetType(); type != typeof(Object); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType)) f.SetValue(copy, Activator.CreateInstance(f.FieldType));
                    else if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(copy, null);
                }
            copy.Copied();
            return copy;
        }
        internal virtual void Copied() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Debug.Log(message);
        internal override void Copied() => awoken = started = false;
    }

    public class Transform : Component
    {
        internal Transform p;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting it keeps the local position.</summary>
        public Transform parent
        {
            get => p;
            set
            {
                // The object keeps its local position, so it moves along with its new parent,
                // unlike Unity's parent setter, which keeps the world position.
                if (p is null) Engine.roots.Remove(gameObject); else p.children.Remove(this);
                p = value;
                if (p is null) Engine.roots.Add(gameObject); else p.children.Add(this);
            }
        }
        public Vector3 position
        {
            // The world position is the sum of local positions up the chain and ignores the
            // parents' rotation and scale, unlike Unity.
            get => p is null ? localPosition : p.position + localPosition;
            set => localPosition = p is null ? value : value - p.position;
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Adds straight to the Euler angles, unlike Unity, which composes the rotations.
        /// </summary>
        public void Rotate(float x, float y, float z) => localEulerAngles += new Vector3(x, y, z);
        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;

        /// <summary>Children by name or path, active or not.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                t = t?.children.FirstOrDefault(c => c.name == part);
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    /// <summary>The player loop: the host runs one frame per call.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();

        internal static IEnumerable<GameObject> Active() => roots.ToList().SelectMany(g => g.Tree(true));

        public static void Frame()
        {
            Time.frameCount++;
            List<MonoBehaviour> list = Active().SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();
            // Awake runs here, in the next frame, for behaviours created or copied since the last
            // one, unlike Unity, which wakes an active object's scripts as soon as it is created
            // or instantiated.
            foreach (MonoBehaviour b in list.Where(b => !b.awoken && Live(b))) { b.awoken = true; Call(b, "Awake"); }
            foreach (MonoBehaviour b in list.Where(b => !b.started && b.enabled && Live(b))) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in list.Where(b => b.started && b.enabled && Live(b))) Call(b, "Update");
            foreach (MonoBehaviour b in list.Where(b => b.started && b.enabled && Live(b))) Call(b, "LateUpdate");
            foreach (Object o in doomed.ToList()) o.Kill();
            doomed.Clear();
            Input.EndFrame();
        }

        /// <summary>Empties the scene and the engine's state, for tests.</summary>
        public static void Clear()
        {
            roots.Clear();
            doomed.Clear();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Resources.items.Clear();
            Application.quitRequested = false;
            Time.frameCount = 0;
        }

        static bool Live(MonoBehaviour b) => b != null && b.gameObject.activeInHierarchy;

        static void Call(MonoBehaviour b, string method)
        {
            try
            {
                b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }
}
