// Stand-in for the Unity engine: game objects, components and the player loop that calls the
// scripts, with only the members that the game's scripts and the player use. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Copies a game object with its components' field values and its children, names the copy
        /// "name(Clone)" and puts it into the scene. References inside the copied tree point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            source.CopyTree(null, map).name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (var type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    // Every field of each copied component is copied, private or not, and arrays
                    // are shared by reference. Unity copies only serialized fields and gives the
                    // copy its own arrays.
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out var copy) ? copy : value);
                    }
                }
            }
            return (T)map[original];
        }

        /// <summary>Takes the game object out of the scene at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only game objects are accepted here: a component throws at this cast, whereas
            // Unity's Destroy removes just that component.
            var go = (GameObject)obj;
            go.destroyed = true;
            PlayerLoop.destroyed.Add(go);
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        internal bool inScene = true, destroyed;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Attach(new Transform());
            PlayerLoop.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active { get => activeSelf; set => activeSelf = value; }

        /// <summary>
        /// Only the flag changes, with no OnEnable or OnDisable call, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        /// <summary>UI components make the object's transform a RectTransform, as in Unity.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            if ((typeof(T) == typeof(RectTransform) || typeof(T).Namespace == "UnityEngine.UI") && !(transform is RectTransform))
            {
                var rect = new RectTransform { gameObject = this };
                rect.parent = transform.parent;
                transform.parent = null;
                foreach (var child in transform.children.ToList()) child.parent = rect;
                components[0] = rect;
            }
            return transform as T ?? (T)Attach(new T());
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            // Behaviours wait for the next Frame for Awake. Unity calls Awake as soon as a
            // component is added to, or instantiated on, an active object.
            if (component is MonoBehaviour behaviour && inScene) PlayerLoop.behaviours.Add(behaviour);
            return component;
        }

        /// <summary>Finds an active object by name, or by a path of names such as "Canvas/Panel/Text".</summary>
        public static GameObject Find(string name) =>
            PlayerLoop.objects.FirstOrDefault(o => o.activeInHierarchy && (o.Path == name || o.Path.EndsWith("/" + name)));

        internal string Path => transform.parent == null ? name : transform.parent.gameObject.Path + "/" + name;

        internal IEnumerable<GameObject> Tree => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree));

        internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            if (transform is RectTransform) copy.AddComponent<RectTransform>();
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            copy.transform.parent = parent;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (var component in components.Skip(1))
            {
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (var child in transform.children) child.gameObject.CopyTree(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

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

        public int childCount => children.Count;

        public void Translate(float x, float y, float z) => position = new Vector3(position.x + x, position.y + y, position.z + z);

        public void Rotate(float x, float y, float z) =>
            eulerAngles = new Vector3((eulerAngles.x + x + 360) % 360, (eulerAngles.y + y + 360) % 360, (eulerAngles.z + z + 360) % 360);
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Returns void, where Unity returns a Coroutine object.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(new PlayerLoop.Routine { owner = this, steps = routine });

        /// <summary>Calls the method by name after time seconds, then every repeatRate seconds of game time.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.timers.Add(new PlayerLoop.Timer { owner = this, method = methodName, next = PlayerLoop.time + time, rate = repeatRate });

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// The host's side of the engine: the scene's objects and the frames that call the scripts.
    /// Each frame is 0.02 s of game time times Time.timeScale.
    /// </summary>
    public static class PlayerLoop
    {
        internal class Timer { public MonoBehaviour owner; public string method; public double next, rate; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public double wakeAt; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double time;
        static int frameCount;

        /// <summary>The objects in the scene, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Empties the scene, for a new one to be built.</summary>
        public static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
            timers.Clear();
            routines.Clear();
            destroyed.Clear();
            time = 0;
            Time.timeScale = 1;
        }

        /// <summary>Keeps an object and its children out of the scene, as a prefab for Instantiate.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            foreach (var go in prefab.Tree)
            {
                go.inScene = false;
                Remove(go);
            }
        }

        /// <summary>Sends OnApplicationPause to every started behaviour.</summary>
        public static void SendPause(bool paused)
        {
            foreach (var behaviour in behaviours.Where(b => b.started).ToList()) Call(behaviour, "OnApplicationPause", paused);
        }

        public static void Frame()
        {
            frameCount++;
            // Each frame is a fixed 0.02 s of game time times timeScale, whereas Unity's frame
            // time follows the real clock.
            time += 0.02 * Time.timeScale;
            var starting = behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy).ToList();
            starting.ForEach(b => b.started = true);
            starting.ForEach(b => Call(b, "Awake"));
            starting.ForEach(b => Call(b, "OnApplicationPause", false));
            starting.ForEach(b => Call(b, "Start"));
            foreach (var behaviour in behaviours.Where(b => b.started && b.gameObject.activeInHierarchy).ToList())
            {
                if (!behaviour.gameObject.destroyed) Call(behaviour, "Update");
            }
            foreach (var timer in timers.ToList())
            {
                while (!timer.owner.gameObject.destroyed && time >= timer.next - 1e-6)
                {
                    timer.next += timer.rate;
                    Call(timer.owner, timer.method);
                }
            }
            foreach (var routine in routines.ToList())
            {
                // A coroutine keeps running while its object is inactive and stops only when the
                // object is destroyed; Unity stops coroutines when the object is deactivated.
                if (routine.frame < frameCount && time >= routine.wakeAt - 1e-6 && !routine.owner.gameObject.destroyed)
                {
                    routines.Remove(routine);
                    Resume(routine);
                }
            }
            foreach (var go in destroyed.SelectMany(d => d.Tree).ToList())
            {
                go.transform.parent?.children.Remove(go.transform);
                Remove(go);
            }
            destroyed.Clear();
        }

        static void Remove(GameObject go)
        {
            objects.Remove(go);
            behaviours.RemoveAll(b => b.gameObject == go);
            timers.RemoveAll(t => t.owner.gameObject == go);
            routines.RemoveAll(r => r.owner.gameObject == go);
        }

        /// <summary>Runs a coroutine up to its next yield and schedules the rest.</summary>
        internal static void Resume(Routine routine)
        {
            try
            {
                if (!routine.steps.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return;
            }
            routine.frame = frameCount;
            routine.wakeAt = routine.steps.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            routines.Add(routine);
        }

        static void Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                methods[key] = method = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            }
            try
            {
                method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
    }
}
