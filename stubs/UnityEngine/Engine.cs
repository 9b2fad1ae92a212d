// Stand-in for the Unity engine's API: only the members the game's scripts call, plus the host's part
// (frame loop, prefabs and their copies, 2D contacts, scene loading). It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity's Instantiate, which takes any Object, only a GameObject can be copied
        /// here; anything else fails the cast.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            var copies = new List<Component>();
            GameObject copy = Copy((GameObject)original, null, map, copies);
            foreach (var c in copies)
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is object v && map.TryGetValue(v, out object mapped))
                            f.SetValue(c, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject from, GameObject parent, Dictionary<object, object> map, List<Component> copies)
        {
            var go = new GameObject(from.name, parent) { tag = from.tag, activeSelf = from.activeSelf };
            go.transform.localPosition = from.transform.localPosition;
            go.transform.rotation = from.transform.rotation;
            go.transform.localScale = from.transform.localScale;
            map[from] = go;
            map[from.transform] = go.transform;
            foreach (var c in from.components)
            {
                var c2 = (Component)c.MemberwiseClone();
                c2.gameObject = go;
                go.components.Add(c2);
                copies.Add(c2);
                map[c] = c2;
            }
            foreach (var child in from.transform.children)
                Copy(child.gameObject, go, map, copies);
            return go;
        }

        /// <summary>
        /// Here only a GameObject can be destroyed, and it stays until the end of Engine.Frame;
        /// Unity's Destroy also takes a single component and removes just that component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.doomed.Add((GameObject)obj);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
        internal virtual void Step() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Only Start and Update are ever called; unlike in Unity, Awake, OnEnable and the other
        /// event messages never run.
        /// </summary>
        internal override void Step()
        {
            if (!started)
            {
                started = true;
                GameObject.Call(this, "Start", null);
            }
            GameObject.Call(this, "Update", null);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform = new Transform();
        public readonly List<Component> components = new List<Component>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform.gameObject = this;
            if (parent != null)
            {
                transform.parent = parent.transform;
                parent.transform.children.Add(transform);
            }
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Unlike Unity, changing activity here calls no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        // Calls the named method, private ones too, on every script of this object; an exception is
        // printed and the game goes on, as in Unity.
        public void SendMessage(string method, object arg = null)
        {
            // A method that no script has is skipped silently, whereas Unity's SendMessage logs an
            // error for a missing receiver by default.
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
                Call(script, method, arg);
        }

        internal static void Call(MonoBehaviour script, string method, object arg)
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{script.GetType().Name}.{method}: {e.InnerException.Message}");
            }
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // Only the parent's position is added; unlike in Unity, a parent's rotation and scale
            // do not carry over to its children.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void Translate(Vector3 v)
        {
            float a = rotation.eulerAngles.z * Mathf.PI / 180;
            localPosition += new Vector3(v.x * MathF.Cos(a) - v.y * MathF.Sin(a), v.x * MathF.Sin(a) + v.y * MathF.Cos(a), v.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        /// <summary>
        /// Velocity is applied with no gravity and no collision response, whereas a Unity dynamic
        /// body falls and is pushed out of solid colliders.
        /// </summary>
        internal override void Step()
        {
            transform.position += (Vector3)(velocity * Time.deltaTime);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal abstract Vector2 Half { get; }

        internal bool Overlaps(Collider2D other)
        {
            if (this is BoxCollider2D && other is CircleCollider2D)
                return other.Overlaps(this);
            Vector2 d = transform.position - other.transform.position;
            Vector2 a = Half, b = other.Half;
            if (other is CircleCollider2D)
                return d.magnitude < a.x + b.x;
            if (this is BoxCollider2D)
                return Math.Abs(d.x) < a.x + b.x && Math.Abs(d.y) < a.y + b.y;
            return (d - new Vector2(Math.Clamp(d.x, -b.x, b.x), Math.Clamp(d.y, -b.y, b.y))).magnitude < a.x;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Half => new Vector2(1, 1) * (radius * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y)));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Half => new Vector2(size.x * Math.Abs(transform.localScale.x), size.y * Math.Abs(transform.localScale.y)) * 0.5f;
    }

    public class Collision2D
    {
        public Transform transform;
    }

    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static string sceneToLoad;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // Takes an object and its children out of the scene: a destroyed one, or a prefab that the host
        // built, to be copied by Instantiate.
        public static GameObject Remove(GameObject go)
        {
            objects.Remove(go);
            foreach (var child in go.transform.children)
                Remove(child.gameObject);
            return go;
        }

        public static void Load(string scene)
        {
            objects.Clear();
            touching.Clear();
            scenes[scene]();
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (var go in objects.ToArray())
                foreach (var c in go.components.ToArray())
                    if (go.activeInHierarchy && !(c is Behaviour b && !b.enabled))
                        c.Step();
            Contacts();
            foreach (var go in doomed)
                Remove(go);
            doomed.Clear();
            Input.down.Clear();
            if (sceneToLoad != null)
            {
                Load(sceneToLoad);
                sceneToLoad = null;
            }
        }

        static void Contacts()
        {
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (live[i].gameObject != live[j].gameObject && live[i].Overlaps(live[j]))
                        now.Add((live[i], live[j]));
            // Pairs make contact here without any Rigidbody2D, and only enter messages and trigger
            // exits are sent; Unity also sends the Stay messages and OnCollisionExit2D.
            foreach (var (a, b) in now.Except(touching))
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerEnter2D", b);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a);
                }
                else
                {
                    a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { transform = b.transform });
                    b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { transform = a.transform });
                }
            }
            foreach (var (a, b) in touching.Except(now))
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerExit2D", b);
                    b.gameObject.SendMessage("OnTriggerExit2D", a);
                }
            }
            touching = now;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name)
        {
            Engine.sceneToLoad = name;
        }
    }
}
