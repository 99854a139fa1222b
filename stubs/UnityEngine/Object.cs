// Stand-in for the Unity engine: objects, game objects, components, transforms and behaviours.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // a destroyed object equals null, as in Unity
        public static bool operator == (Object a, Object b)
        {
            if (a is null || a.destroyed)
                return b is null || b.destroyed;
            return ReferenceEquals (a, b);
        }

        public static bool operator != (Object a, Object b) => !(a == b);

        public override bool Equals (object other) => base.Equals (other);

        public override int GetHashCode () => base.GetHashCode ();

        public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var copies = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
            GameObject copy = source.Copy (copies);
            foreach (Object o in copies.Values)
                Remap (o, copies);
            copy.transform.parentTransform = null;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Object o in copies.Values)
                if (o is MonoBehaviour b && b.gameObject.Active)
                    b.Call ("Awake");
            return (T)copies [original];
        }

        // fields that point into the copied hierarchy point at the copies
        static void Remap (Object o, Dictionary<Object, Object> copies)
        {
            for (System.Type t = o.GetType (); t != typeof (Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object value = f.GetValue (o);
                    if (value is Object[] array) {
                        array = (Object[])array.Clone ();
                        for (int i = 0; i < array.Length; i++)
                            if (array [i] is not null && copies.TryGetValue (array [i], out Object c))
                                array [i] = c;
                        f.SetValue (o, array);
                    } else if (value is Object v && copies.TryGetValue (v, out Object copy))
                        f.SetValue (o, copy);
                }
        }

        internal Object Clone () => (Object)MemberwiseClone ();

        /// <summary>
        /// Takes only a GameObject here and throws on a component, which Unity's Destroy removes
        /// from its object.
        /// </summary>
        public static void Destroy (Object obj) => Engine.doomed.Add ((GameObject)obj);

        /// <summary>
        /// Takes only a GameObject here, while Unity also accepts a component and keeps that
        /// component's object.
        /// </summary>
        public static void DontDestroyOnLoad (Object target) => ((GameObject)target).kept = true;

        public static T[] FindObjectsOfType<T> () where T : Object
        {
            return Engine.objects.Where (g => g.Active).SelectMany (g => g.components).OfType<T> ().ToArray ();
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is taken as a tag here; Unity throws for a tag that is not defined in its tag
        /// list.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component> ();
        internal bool active = true, kept, prefab;

        public GameObject (string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform> ();
            Engine.objects.Add (this);
        }

        public bool activeSelf => active;

        internal bool Active => active && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.Active);

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        internal List<GameObject> Children => Engine.objects.Where (g => ReferenceEquals (g.transform.parentTransform, transform)).ToList ();

        public void SetActive (bool value) => active = value;

        public T AddComponent<T> () where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add (component);
            if (component is MonoBehaviour b && Active)
                b.Call ("Awake");
            return component;
        }

        public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

        /// <summary>
        /// A name that no behaviour defines is ignored here, while Unity's default RequireReceiver
        /// option logs an error.
        /// </summary>
        public void SendMessage (string methodName, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ())
                b.Call (methodName, value);
        }

        internal GameObject Copy (Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)Clone ();
            copy.kept = copy.prefab = false;
            copy.components = components.Select (c => (Component)(copies [c] = c.Clone ())).ToList ();
            copies [this] = copy;
            Engine.objects.Add (copy);
            foreach (GameObject child in Children)
                child.Copy (copies);
            return copy;
        }

        internal void Kill ()
        {
            foreach (GameObject child in Children)
                child.Kill ();
            destroyed = true;
            components.ForEach (c => c.destroyed = true);
            Engine.objects.Remove (this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T> () => gameObject.GetComponent<T> ();
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // world position; a child keeps its offset to its parent
        public Vector3 position
        {
            // Adds offsets only, ignoring the parent's rotation and scale, which Unity's Transform
            // applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set {
                Vector3 p = position;
                parentTransform = value;
                position = p;
            }
        }

        public void Rotate (float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal bool Live => enabled && gameObject.Active;

        public void Invoke (string methodName, float time) => Engine.invokes.Add ((this, methodName, Engine.clock + time));

        // messages are found by name, private or public
        internal void Call (string methodName, object value = null)
        {
            MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length > 0 ? new[] { value } : null, null);
        }
    }
}
