// Stand-in for the Unity engine, the host program, which is not rebuilt here: only the members that
// the game's code, the example and the tests call, with a frame loop on a simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new(0, 0, 0, 1);
    }

    public enum RigidbodyConstraints { None, FreezeAll }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool gone => destroyed;

        // As in the engine, a destroyed object counts as false.
        public static implicit operator bool(Object o) => o is not null && !o.gone;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Clone();
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Marks the object at once, so it tests false straight away; Unity's Destroy waits until
        /// after the current frame's updates.
        /// </summary>
        public static void Destroy(Object o) { o.destroyed = true; }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new();
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal override bool gone => destroyed || (transform.parent != null && transform.parent.gameObject.gone);

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's behaviours.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) MonoBehaviour.behaviours.Add(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        internal GameObject Clone()
        {
            var copy = new GameObject(name) { activeSelf = activeSelf, tag = tag };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (Component c in components.Skip(1)) copy.Add(c.Copy());
            foreach (Transform child in transform.children) child.gameObject.Clone().transform.parent = copy.transform;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool gone => destroyed || gameObject.gone;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches a direct child's name only; Unity's Find also takes a path such as a/b.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
        public Transform FindChild(string name) => Find(name);
    }

    public class Behaviour : Component { public bool enabled = true; }
    public class Camera : Behaviour { }
    public class Canvas : Behaviour { }
    public class Renderer : Behaviour { }
    public class BoxCollider : Behaviour { }

    public class Rigidbody : Component
    {
        public bool useGravity;
        public RigidbodyConstraints constraints;
    }

    public class Animator : Behaviour
    {
        public string trigger;
        /// <summary>
        /// Only keeps the last trigger's name; Unity's Animator sets a trigger parameter in its
        /// state machine.
        /// </summary>
        public void SetTrigger(string name) { trigger = name; }
    }

    public class MonoBehaviour : Behaviour
    {
        // The engine's loop: frames of a fixed step on a simulated clock, no real sleeping.
        public const float deltaTime = 1 / 64f;
        static float time;
        internal static readonly List<MonoBehaviour> behaviours = new();
        static readonly List<(IEnumerator routine, float at)> routines = new();
        bool started;

        /// <summary>
        /// Writes to standard output; Unity's print logs through Debug.Log.
        /// </summary>
        public static void print(object message) { Console.WriteLine(message); }

        public void StartCoroutine(IEnumerator routine) { Resume(routine); }

        // Runs the routine to its next yield; a WaitForSeconds puts off the rest by that many seconds.
        static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        /// <summary>Forgets every behaviour and coroutine and sets the clock to zero, as loading a new scene does.</summary>
        public static void ClearScene()
        {
            behaviours.Clear();
            routines.Clear();
            time = 0;
        }

        /// <summary>Runs one frame, then more until the given seconds have passed.</summary>
        public static void RunFrames(float seconds)
        {
            float end = time + seconds;
            do Frame(); while (time < end);
        }

        static void Frame()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (!b.started) { b.started = true; b.Call("Start"); }
                b.Call("Update");
            }
            foreach (var r in routines.Where(r => r.at <= time).ToArray())
            {
                routines.Remove(r);
                Resume(r.routine);
            }
            time += deltaTime;
        }

        void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }
}
