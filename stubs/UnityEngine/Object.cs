// Stand-in for the Unity engine: objects, the scene graph, components and script messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Clones a prefab (or a scene object) with its children and components into the scene
        /// at the given position, names it "name(Clone)" and runs Awake of its scripts.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned here, and the rotation argument is ignored; Unity
            // also accepts a component, cloning its object and returning the matching component.
            GameObject source = original as GameObject;
            if (source == null)
                throw new ArgumentException("Instantiate needs a GameObject");
            GameObject clone = Clone(source, null);
            clone.name = source.name + "(Clone)";
            clone.prefab = source.inScene ? source.prefab : source.name;
            clone.transform.position = position;
            foreach (Button button in clone.GetComponentsInChildren<Button>(true))
                button.Bind(clone);
            foreach (GameObject go in clone.Tree())
                foreach (Component c in go.components.ToArray())
                    Engine.Send(c, "Awake");
            return clone;
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject go = new GameObject(source.name);
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform))
                    go.Attach(c.Clone());
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, go.transform);
            return go;
        }

        /// <summary>Takes an object and its children out of the scene, or a component off its object.</summary>
        public static void Destroy(Object obj)
        {
            // Destruction takes effect at once here, so the object compares equal to null right
            // after the call; Unity waits until the end of the current frame.
            if (obj == null)
                return;
            if (obj is GameObject go)
            {
                go.transform.parent = null;
                foreach (GameObject part in go.Tree())
                {
                    part.destroyed = true;
                    Engine.objects.Remove(part);
                    foreach (Component c in part.components)
                        c.destroyed = true;
                }
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        /// <summary>The name of the prefab this object was instantiated from.</summary>
        internal string prefab;

        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform();
            Attach(transform);
            if (inScene)
                Engine.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            c.destroyed = false;
            components.Add(c);
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.Tree())
                    yield return go;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (inScene)
                Engine.Send(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            // includeInactive is ignored because objects here have no active state; Unity skips
            // inactive children when it is false.
            return Tree().SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        /// <summary>Finds a live scene object by name, the newest when several have it.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.LastOrDefault(go => go.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        /// <summary>A copy for an instantiated object; parts that must not be shared override it.</summary>
        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }

        /// <summary>Takes the settings a resource file gives this component.</summary>
        internal virtual void Configure(Func<string, string> setting) { }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null)
                    _parent.children.Remove(this);
                _parent = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        public Vector3 position
        {
            // World position is the sum of local positions up the parent chain, with no parent
            // scale or rotation applied as Unity does.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            return copy;
        }

        /// <summary>
        /// Runs the named IEnumerator method of this script up to its first yield now, and the
        /// rest on later frames.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Engine.StartRoutine(this, (IEnumerator)method.Invoke(this, null));
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
