// Stand-in for the Unity engine, not the engine itself: only the members that the scripts and the
// host call. What the engine would show, play or open is printed as one line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool unloaded;

        public Object()
        {
            Engine.Objects.Add(this);
        }

        /// <summary>
        /// Returns objects whether or not their GameObject is active; Unity's FindObjectOfType
        /// skips inactive ones.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            return Engine.Objects.Find(type.IsInstanceOfType);
        }

        // An object of a scene that was unloaded reads as null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.unloaded, bNull = b is null || b.unloaded;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }
    }

    public class GameObject : Object
    {
        public bool activeSelf = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Only sets the flag; Unity would also call OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Calls no Awake or OnEnable here, unlike Unity; OnEnable and Start come only from the
        /// next Engine.Frame, and Awake is never called.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.Invokes.Add((this, methodName, Engine.Clock + time));
        }

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Component
    {
        public float volume;
        public bool isPlaying;
    }

    public class SerializeField : Attribute
    {
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, whereas Unity saves them to disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object value) ? (int)value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open " + url);
        }

        public static void LoadLevel(string name)
        {
            Engine.Load(name);
        }
    }

    // The player loop, driven by the host; loading a scene hands its name to SceneBuilder.
    public static class Engine
    {
        public static readonly List<Object> Objects = new List<Object>();
        public static Action<string> SceneBuilder;
        internal static readonly List<(MonoBehaviour script, string method, double due)> Invokes = new List<(MonoBehaviour, string, double)>();
        internal static double Clock;

        public static void Frame(float length)
        {
            Time.deltaTime = length * Time.timeScale;
            Clock += Time.deltaTime;
            List<MonoBehaviour> scripts = Objects.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("OnEnable");
                script.Call("Start");
            }
            foreach (MonoBehaviour script in scripts)
            {
                script.Call("Update");
            }
            foreach (var call in Invokes.Where(c => c.due <= Clock).ToList())
            {
                Invokes.Remove(call);
                call.script.Call(call.method);
            }
        }

        internal static void Load(string scene)
        {
            Console.WriteLine("Load scene " + scene);
            Objects.ForEach(o => o.unloaded = true);
            Objects.Clear();
            Invokes.Clear();
            SceneBuilder(scene);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Swaps the scene at once, so code after this call already sees the new objects; Unity
        /// finishes the load on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.Load(sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
