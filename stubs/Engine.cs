// Stand-in for the Unity engine: objects, components, the frame loop and value types, with only
// the members that are called.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null.
        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy(original, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// In this stub only a GameObject is destroyed, and at once; a component passed here is
        /// left as it is, whereas Unity removes the component and destroys at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g)
            {
                g.transform.parent = null;
                Engine.Unload(g);
            }
        }

        public static void Destroy(Object obj, float t) => Engine.delayed.Add((obj, Engine.time + t));
    }

    // The host's side: the loaded objects and the call that plays a frame.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> delayed = new List<(Object, float)>();
        internal static float time;
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            live.Where(started.Add).ToList().ForEach(b => Call(b, "Start"));
            // Here FixedUpdate runs once per frame with the scaled frame time, even when timeScale
            // is 0, unlike Unity, which runs it on its fixed step and not at all while time is
            // stopped.
            foreach (string step in new[] { "FixedUpdate", "Update" })
            {
                live.Where(b => b.enabled && !b.destroyed).ToList().ForEach(b => Call(b, step));
            }
            delayed.Where(d => d.at <= time).ToList().ForEach(d => Object.Destroy(d.obj));
            delayed.RemoveAll(d => d.at <= time);
        }

        public static void Reset()
        {
            delayed.Clear();
            Physics2D.ignored.Clear();
            Time.timeScale = 1;
        }

        internal static void Call(Component c, string method, object arg = null)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        internal static void Unload(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            g.components.ForEach(c => c.destroyed = true);
            g.transform.children.ToList().ForEach(t => Unload(t.gameObject));
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            original.components.Skip(1).ToList().ForEach(c => copy.Add(c.Clone()));
            original.transform.children.ForEach(t => Copy(t.gameObject, copy.transform));
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            // Here Awake runs even on an inactive object, unlike Unity, which waits until the
            // object is activated.
            Engine.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>
        /// Here a missing receiver is ignored and every component is searched, not only scripts,
        /// while Unity's SendMessage logs an error by default.
        /// </summary>
        public void SendMessage(string methodName, object value = null) =>
            components.ToList().ForEach(c => Engine.Call(c, methodName, value));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    // Positions are world positions: a child does not follow its parent.
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    /// <summary>
    /// Here == is exact equality, unlike Unity's Vector3 ==, which also accepts vectors a tiny
    /// distance apart.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Normalize(Vector3 value) => value.magnitude > 1e-5f ? value * (1 / value.magnitude) : default;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) =>
            (target - current).magnitude <= maxDistanceDelta ? target : current + Normalize(target - current) * maxDistanceDelta;

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public record struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public record struct Bounds(Vector3 size);

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }
}
