// Stand-in for the Unity engine (UnityEngine), not Unity itself: the objects, components and
// messages that the game's scripts use, played by Engine, a plain frame loop. No renderer, no
// physics engine, no audio device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // For a component, this gives a bare memberwise copy that still points at the same
            // GameObject; Unity clones the whole GameObject and returns the copy's component.
            return (T)original.Copy();
        }

        /// <summary>
        /// The rotation is ignored here; Unity gives the copy that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            return copy;
        }

        internal virtual Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        /// <summary>Takes effect at the end of the frame; a GameObject takes its children along.</summary>
        public static void Destroy(Object obj)
        {
            if (obj)
                Engine.doomed.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live<T>();
        }

        // As in Unity, a destroyed object compares equal to null and is false.
        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? (object)a == b : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activation runs only Awake. OnEnable and OnDisable are never called here, unlike in
        /// Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy)
                Engine.Awaken(this);
            else
                Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            if (activeInHierarchy)
                Engine.Awaken(this);
            return component;
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>Calls the method of that name, private too, on each script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script has is dropped silently here; Unity's default,
            // RequireReceiver, logs an error.
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
                Engine.Call(behaviour, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any string works as a tag here; Unity throws for a tag that is not defined in its
            // tag manager.
            return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        // A copy with copies of the components and children; its scripts wake once it is whole.
        internal override Object Copy()
        {
            GameObject copy = Duplicate();
            copy.name = name + "(Clone)";
            if (copy.activeInHierarchy)
                Engine.Awaken(copy);
            return copy;
        }

        GameObject Duplicate()
        {
            GameObject copy = new GameObject(name) { tag = tag, active = false };
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component component in components)
                if (!(component is Transform))
                    copy.Attach(component.Clone());
            foreach (Transform child in transform.children)
                child.gameObject.Duplicate().transform.SetParent(copy.transform);
            copy.active = active;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    /// <summary>Children follow their parent's position; scale and rotation are kept per object.</summary>
    public class Transform : Component
    {
        Vector3 local;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // A child's position ignores its parent's scale and rotation; in Unity, both turn and
            // scale the local offset.
            get { return parent == null ? local : parent.position + local; }
            set { local = parent == null ? value : value - parent.position; }
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // Angles add up without wrapping, so they can pass 360 or go negative; Unity reads
            // eulerAngles back between 0 and 360.
            eulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            position = world;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.awoken = copy.started = false;
            return copy;
        }

        /// <summary>Fires on an inactive object too; not once the script is destroyed.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, at = Time.time + time });
        }

        /// <summary>Runs to its first yield now; stops when its object is deactivated or destroyed.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // This runs even on an inactive object; Unity refuses to start a coroutine there and
            // logs an error.
            Engine.Resume(new Engine.Routine { owner = this, body = routine });
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }

        /// <summary>One fixed step, the same inside FixedUpdate and Update.</summary>
        public static float deltaTime
        {
            get { return Engine.step; }
        }
    }

    /// <summary>
    /// Stand-in only, for example/ and tests/: Unity's player loop. Each frame: Start for scripts that
    /// have not started, FixedUpdate, the rigidbodies' step, due Invokes, Update, due coroutines,
    /// LateUpdate, coroutines waiting for the end of the frame, then the destroyed objects go.
    /// </summary>
    public static class Engine
    {
        public const float step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Routine> routines = new List<Routine>();

        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float at;
            public int frame;
            public bool endOfFrame;
        }

        /// <summary>Plays the scene for that many seconds of game time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--)
                Frame();
        }

        /// <summary>Destroys every object and forgets pending calls; time starts again at 0.</summary>
        public static void Clear()
        {
            foreach (GameObject g in objects.ToArray())
                Kill(g);
            doomed.Clear();
            invokes.Clear();
            routines.Clear();
            Time.frameCount = 0;
            Time.time = 0;
        }

        static void Frame()
        {
            Time.frameCount++;
            Time.time = (float)(Time.frameCount * (double)step);
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            Each("FixedUpdate");
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
                body.Step(step);
            foreach (Pending call in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(call);
                if (call.owner)
                    Call(call.owner, call.method);
            }
            Each("Update");
            Wake(false);
            Each("LateUpdate");
            Wake(true);
            foreach (Object obj in doomed.ToArray())
                Kill(obj);
            doomed.Clear();
        }

        internal static T[] Live<T>()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, message);
        }

        static void Wake(bool endOfFrame)
        {
            foreach (Routine routine in routines.ToArray())
                if (routine.endOfFrame == endOfFrame && (endOfFrame || routine.frame < Time.frameCount) && routine.at <= Time.time && routines.Contains(routine))
                    Resume(routine);
        }

        internal static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext() || !routine.owner.gameObject.activeInHierarchy)
                return;
            object wait = routine.body.Current;
            routine.frame = Time.frameCount;
            routine.endOfFrame = wait is WaitForEndOfFrame;
            routine.at = Time.time + (wait is WaitForSeconds seconds ? seconds.seconds : 0);
            routines.Add(routine);
        }

        internal static void Awaken(GameObject g)
        {
            foreach (MonoBehaviour behaviour in g.GetComponents<MonoBehaviour>())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy)
                    Awaken(child.gameObject);
        }

        internal static void Call(MonoBehaviour behaviour, string method, object value = null)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
                info.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
                component.gameObject.components.Remove(component);
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray())
                    Kill(child.gameObject);
                g.transform.SetParent(null);
                foreach (Component part in g.components)
                    part.destroyed = true;
                objects.Remove(g);
            }
            routines.RemoveAll(r => !r.owner);
        }
    }
}
