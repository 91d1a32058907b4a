// Stand-in for the Unity engine's object model (UnityEngine): GameObject, its components, the copy
// that Instantiate makes, coroutines, and a player loop of the stand-in's own that runs the frames
// Unity would. No scene is loaded and nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine holds.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies the hierarchy: each component is a new instance of its class with its public fields
        /// copied, and a field that pointed inside the original points at the copy's own object.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject result = CopyHierarchy(original, copies);
            result.name = original.name + "(Clone)";
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    if (value is Object target && copies.ContainsKey(target))
                    {
                        value = copies[target];
                    }
                    field.SetValue(pair.Value, value);
                }
            }
            return result;
        }

        private static GameObject CopyHierarchy(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in original.transform)
            {
                CopyHierarchy(child.gameObject, copies).transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    /// <summary>
    /// An object in the scene: a Transform plus the components added to it.
    /// </summary>
    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = (Transform)Add(new Transform());
            scene.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal IEnumerable<T> GetComponents<T>()
        {
            return components.OfType<T>().ToList();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    /// <summary>
    /// Part of a GameObject.
    /// </summary>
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
    }

    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// A script. The player loop calls its Start once and its Update every frame, and resumes its
    /// coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            coroutine.MoveNext();
            return coroutine;
        }
    }

    /// <summary>
    /// Position and place in the hierarchy. Positions are world positions; a parent does not move
    /// its children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }

        public Transform parent { get; private set; }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void SetAsLastSibling()
        {
            if (parent != null)
            {
                parent.children.Remove(this);
                parent.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    /// <summary>
    /// A running coroutine, waiting on what it yielded last.
    /// </summary>
    public class Coroutine
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private int frameYielded;
        private float waited;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void MoveNext()
        {
            running.Remove(this);
            if (routine.MoveNext())
            {
                frameYielded = PlayerLoop.frameCount;
                waited = 0f;
                running.Add(this);
            }
        }

        /// <summary>
        /// Called once a frame: true when the wait is over.
        /// </summary>
        internal bool IsDue()
        {
            if (!owner.gameObject.activeInHierarchy || PlayerLoop.frameCount <= frameYielded)
            {
                return false;
            }
            waited += Time.deltaTime;
            switch (routine.Current)
            {
                case WaitForSeconds wait:
                    return waited >= wait.seconds;
                case WaitForSecondsRealtime wait:
                    return waited >= wait.seconds;
                default:
                    return true;
            }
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

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// The stand-in's own frame runner, the part of Unity that drives scripts: each frame calls Start
    /// once before the first Update on every enabled script of an active object, then Update, then
    /// resumes the coroutines whose wait is over. What Input was pressed lasts for that frame.
    /// </summary>
    public static class PlayerLoop
    {
        internal static int frameCount;

        public static void RunFrame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> scripts = GameObject.scene.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => s.isActiveAndEnabled && !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.isActiveAndEnabled && s.started))
            {
                Call(script, "Update");
            }
            foreach (Coroutine coroutine in Coroutine.running.ToList().Where(c => c.IsDue()))
            {
                coroutine.MoveNext();
            }
            Input.Release();
        }

        private static void Call(MonoBehaviour script, string method)
        {
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(script, null);
        }
    }
}
