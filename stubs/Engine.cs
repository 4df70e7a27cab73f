// A stand-in for the Unity engine, written from what the game's scripts call: objects, components,
// messages found by name, frames, coroutines, 2D box physics and scenes, done plainly. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Here a destroyed object drops out of finds, messages and physics at once and leaves the
        /// list at the end of the frame; Unity's Destroy takes any Object and acts only after the
        /// current update loop.
        /// </summary>
        public static void Destroy(GameObject obj) => obj.destroyed = true;

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

        public static T[] FindObjectsOfType<T>() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The clone is always active and gets no children; Unity copies the whole hierarchy
            // and the original's active state, so a clone of an inactive object stays inactive
            // there.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components)
            {
                // A shallow copy: each component's reference fields still point where the
                // original's do, whereas Unity remaps references inside the copied object.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            Engine.Refresh();
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public readonly Transform transform;
        internal readonly List<Component> components = new();
        internal bool activeSelf = true, enabled, awake, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake is sent here; it comes with the next Refresh, while Unity calls Awake
            // inside AddComponent on an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh();
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        internal void Send(string message, object argument = null)
        {
            foreach (var component in components.ToArray())
                if (!destroyed) Engine.Send(component, message, argument);
        }
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal static readonly Dictionary<(MonoBehaviour owner, string name), (IEnumerator steps, float resumeAt)> routines = new();

        public void StartCoroutine(string methodName)
        {
            routines[(this, methodName)] = ((IEnumerator)GetType().GetMethod(methodName, Engine.Members).Invoke(this, null), 0);
            Resume((this, methodName));
        }

        public void StopCoroutine(string methodName) => routines.Remove((this, methodName));

        internal static void Resume((MonoBehaviour, string) routine)
        {
            var steps = routines[routine].steps;
            if (steps.MoveNext()) routines[routine] = (steps, Time.realtime + (steps.Current is WaitForSecondsRealtime wait ? wait.time : 0));
            else routines.Remove(routine);
        }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float time;
        public WaitForSecondsRealtime(float time) => this.time = time;
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
        internal static float realtime;
    }

    // The host's hook: it runs the frames that Unity's player loop would.
    public static class Engine
    {
        internal const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        internal static readonly List<GameObject> objects = new();
        internal static bool loading;
        static HashSet<(Collider2D, Collider2D)> touching = new();

        public static void Frame(float seconds)
        {
            SceneManagement.SceneManager.Load();
            Each(component => !component.started && (component.started = true), "Start");
            Time.deltaTime = seconds * Time.timeScale;
            Time.realtime += seconds;
            Physics();
            Each(component => component.started, "Update");
            foreach (var (routine, state) in MonoBehaviour.routines.ToArray())
                if (routine.owner.gameObject.destroyed) MonoBehaviour.routines.Remove(routine);
                else if (routine.owner.gameObject.activeInHierarchy && state.resumeAt <= Time.realtime && MonoBehaviour.routines.ContainsKey(routine)) MonoBehaviour.Resume(routine);
            objects.RemoveAll(o => o.destroyed);
        }

        static void Each(Func<Component, bool> when, string message)
        {
            foreach (var o in objects.ToArray())
                foreach (var component in o.components.ToArray())
                    if (o.activeInHierarchy && when(component)) Send(component, message);
        }

        internal static void Send(Component component, string message, object argument = null)
        {
            var method = component.GetType().GetMethod(message, Members);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { argument });
        }

        // Awake once at the first activation, OnEnable at each.
        internal static void Refresh()
        {
            if (loading) return;
            foreach (var o in objects.ToArray())
                if (o.enabled != o.activeInHierarchy && (o.enabled = !o.enabled))
                {
                    if (!o.awake && (o.awake = true)) o.Send("Awake");
                    o.Send("OnEnable");
                }
        }

        static void Physics()
        {
            var colliders = Object.FindObjectsOfType<Collider2D>();
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * Time.deltaTime;
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
                foreach (var b in colliders.Where(c => c.gameObject != a.gameObject && c.Overlaps(a)))
                    if (now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        var trigger = a.isTrigger || b.isTrigger;
                        a.gameObject.Send(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D());
                        b.gameObject.Send(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? a : new Collision2D());
                    }
            touching = now;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // The host's builders, one a scene name, fill a scene in place of its scene file.
        public static readonly Dictionary<string, Action> builders = new();
        static Scene active;
        static string next;

        public static void LoadScene(string sceneName) => next = sceneName;

        public static Scene GetActiveScene() => active;

        internal static void Load()
        {
            if (next == null) return;
            Engine.objects.RemoveAll(o => !o.kept && (o.destroyed = true));
            active.name = next;
            next = null;
            Engine.loading = true;
            builders[active.name]();
            Engine.loading = false;
            Engine.Refresh();
        }
    }
}
