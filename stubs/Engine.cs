// Stand-in for the Unity engine, not the engine: objects and components, the life cycle, frames in
// scaled time, coroutines, Invoke by name, scenes from a build list, PlayerPrefs and Application.
// example/ registers the scenes and runs the frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        internal virtual bool gone => destroyed;

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.gone) && (b is null || b.gone);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only GameObjects can be cloned here: passing a component fails the cast, whereas Unity's
        /// Instantiate also accepts components.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone((GameObject)(Object)original);
        /// <summary>
        /// Destroys at once and takes only GameObjects. Unity defers destruction to the end of the
        /// frame and also destroys single components.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Remove((GameObject)obj);
        public static void DontDestroyOnLoad(Object target) => Engine.Root((GameObject)target).kept = true;
        public static T FindObjectOfType<T>() where T : Object => Engine.Components<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;

        // Objects made while a scene is built, or by Instantiate, are in the scene; others are prefabs.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            if (Engine.building) Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => !gone && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is ever called in this stub, unlike Unity.
            active = value;
            if (value && !Engine.building) Engine.Wake();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool gone => gameObject.gone;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// Includes inactive children, whereas Unity's parameterless GetComponentsInChildren skips
        /// them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => Engine.Tree(gameObject).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // World position and rotation ignore the parents' scale, unlike Unity, where a scaled
            // parent also scales its children's offsets.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public class RectTransform : Transform { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        /// <summary>
        /// Stores only ints, held in memory and cleared by Engine.Reset; Unity's PlayerPrefs also
        /// store floats and strings and keep them on disk.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        internal static void Clear() => values.Clear();
    }

    public enum RuntimePlatform { OSXEditor, Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string identifier = "com.example.stealth";
        public static event Action quitting;
        public static void OpenURL(string url) => Console.WriteLine("url: " + url);
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);

        /// <summary>
        /// Prints a line and raises quitting but does not stop the process, whereas a Unity player
        /// shuts down.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("quit");
            quitting?.Invoke();
        }
    }

    /// <summary>The engine's loop: the scene's objects, coroutines, Invokes and scene loading.</summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static List<(MonoBehaviour by, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static Scene scene;
        internal static int? next;
        internal static AsyncOperation loading;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        class Routine
        {
            public MonoBehaviour by;
            public IEnumerator steps;
            public int frame;
            public float at;
        }

        /// <summary>The objects active in the loaded scenes.</summary>
        public static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        internal static List<T> Components<T>() => Active().SelectMany(g => g.components).OfType<T>().ToList();

        /// <summary>A new run: destroys every object, kept ones too, forgets PlayerPrefs and sets the clock back.</summary>
        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            next = null;
            loading = null;
            PlayerPrefs.Clear();
            Time.time = 0;
            Time.timeScale = 1;
        }

        /// <summary>One frame: Starts, Updates, then the coroutines, Invokes and scene loads that are due.</summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = Components<Behaviour>();
            foreach (var b in behaviours)
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (var b in behaviours)
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var r in routines.ToList())
                if (r.by != null && !r.by.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && Time.time + 1e-4f >= r.at) Resume(r);
            foreach (var i in invokes.Where(i => Time.time + 1e-4f >= i.at).ToList())
            {
                invokes.Remove(i);
                if (!i.by.gone) Call(i.by, i.method);
            }
            if (loading != null && loading.allowSceneActivation)
            {
                next = loading.scene;
                loading.isDone = true;
                loading = null;
            }
            else if (loading != null) loading.progress = 0.9f;
            if (next != null) Load(next.Value);
        }

        static void Load(int index)
        {
            next = null;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Remove(g);
            var (name, build) = SceneManager.scenes[index];
            scene = new Scene { buildIndex = index, name = name };
            building = true;
            build();
            building = false;
            Console.WriteLine("scene: " + name);
            Wake();
        }

        // Awake for each behaviour that is active and not yet awoken.
        internal static void Wake()
        {
            foreach (var b in Components<Behaviour>())
                if (!b.awoken && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
        }

        // The method that the object's own type declares, or the nearest base type, public or not.
        static void Call(object target, string method)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                for (var t = key.Item1; t != null && m == null; t = t.BaseType)
                    m = methods[key] = t.GetMethod(method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            m?.Invoke(target, null);
        }

        // Runs to its first yield at once; an owner of null keeps it running across scenes.
        internal static void StartCoroutine(MonoBehaviour by, IEnumerator steps)
        {
            var r = new Routine { by = by, steps = steps };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            if (!r.steps.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.at = r.steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.SelectMany(t => Tree(t.gameObject)));

        internal static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

        internal static void Remove(GameObject g)
        {
            foreach (var o in Tree(g).ToList())
            {
                o.destroyed = true;
                objects.Remove(o);
            }
            g.transform.parent?.children.Remove(g.transform);
        }

        // A copy with its children and components; references inside the copy point into the copy.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var was = building;
            building = true;
            var copy = Copy(original, null, map);
            building = was;
            // Copies every field, private and unserialized ones included, where Unity copies only
            // serialized fields.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            if (!building) Wake();
            return copy;
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name, g.transform.GetType()) { tag = g.tag, active = g.active };
            map[g] = c;
            map[g.transform] = c.transform;
            c.transform.parent = parent;
            c.transform.localPosition = g.transform.localPosition;
            c.transform.localRotation = g.transform.localRotation;
            c.transform.localScale = g.transform.localScale;
            foreach (var component in g.components.Skip(1))
                map[component] = c.Attach((Component)Activator.CreateInstance(component.GetType()));
            foreach (var child in g.transform.children) Copy(child.gameObject, c.transform, map);
            return c;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (!(value is Object[] array)) return value;
            var result = (Object[])array.Clone();
            for (int i = 0; i < result.Length; i++) result[i] = (Object)Remap(result[i], map);
            return result;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();

        /// <summary>Puts a scene in the build list; its builder creates the scene's objects.</summary>
        public static void AddToBuild(int index, string name, Action build) => scenes[index] = (name, build);

        // Loads at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.next = sceneBuildIndex;
        /// <summary>
        /// An unknown name throws here, whereas Unity logs an error instead.
        /// </summary>
        public static void LoadScene(string sceneName) => LoadScene(scenes.First(s => s.Value.name == sceneName).Key);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.loading = new AsyncOperation { scene = sceneBuildIndex };
        public static Scene GetActiveScene() => Engine.scene;
    }
}
