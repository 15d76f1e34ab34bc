// Stand-in for the Unity engine (UnityEngine, UnityEngine.Audio, UnityEngine.UI), not Unity itself: a
// plain .NET player loop with only the members the game's scripts call. The host drives it through
// UnityEngine.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Hashing;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components)
            {
                // A shallow copy: every field is copied, and fields that hold objects or arrays
                // still point at the original's, where Unity copies serialized values and remaps
                // references inside the copied object.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            // Removes the object at once, where Unity destroys it after the current frame's
            // updates; only behaviours whose Awake ran get OnDestroy.
            if (GameObject.scene.Remove(obj))
            {
                foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToArray())
                    Engine.Send(behaviour, "OnDestroy");
            }
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that no object carries gives null here, even one never defined, where Unity
            // throws for an undefined tag.
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
        }

        public void SendMessage(string methodName, object value)
        {
            // Behaviours without the method are skipped silently, where Unity by default logs an
            // error when nothing receives the message.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                Engine.Send(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
        }
    }

    /// <summary>The host's handle on the engine: runs frames and loads levels through its scene builder.</summary>
    public static class Engine
    {
        public static Action<int> SceneBuilder;
        static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

        public static void Frame(float deltaTime)
        {
            AsyncOperation load = Application.loading;
            if (load != null)
            {
                Application.loading = null;
                foreach (GameObject go in GameObject.scene.Where(g => !g.kept).ToArray())
                    Object.Destroy(go);
                Application.loadedLevel = load.level;
                SceneBuilder(load.level);
                load.isDone = true;
            }
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (GameObject go in GameObject.scene.ToArray())
                Awaken(go);
            MonoBehaviour[] behaviours = GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                if (Alive(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Alive(b)))
                Send(behaviour, "Update");
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in coroutines.ToArray())
            {
                WaitForSeconds seconds = coroutine.Value.Current as WaitForSeconds;
                AsyncOperation operation = coroutine.Value.Current as AsyncOperation;
                bool ready = seconds != null ? Time.time >= seconds.until : operation == null || operation.isDone;
                bool alive = Alive(coroutine.Key);
                if (!alive || ready)
                    coroutines.Remove(coroutine);
                if (alive && ready)
                    Step(coroutine.Key, coroutine.Value);
            }
        }

        static bool Alive(MonoBehaviour behaviour)
        {
            return behaviour.gameObject.activeSelf && GameObject.scene.Contains(behaviour.gameObject);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
        }

        internal static void Awaken(GameObject go)
        {
            if (!go.activeSelf || !GameObject.scene.Contains(go))
                return;
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        internal static void Send(MonoBehaviour behaviour, string method, params object[] args)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
                info.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 zero { get { return new Vector3(); } }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion { }

    public class Collider : Component { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true from here on, where in Unity it turns false once a clip that
            // does not loop ends.
            isPlaying = true;
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            // A name that was never set throws KeyNotFoundException, where Unity returns 0 for a
            // missing parameter.
            return integers[name];
        }

        public static int StringToHash(string name)
        {
            return (int)Crc32.HashToUInt32(Encoding.UTF8.GetBytes(name));
        }
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class WaitForSeconds
    {
        internal readonly float until;

        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }
    }

    public class AsyncOperation
    {
        internal int level;
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index)
        {
            level = index;
        }

        public static int GetQualityLevel()
        {
            return level;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public enum SystemLanguage { English, Spanish, French, Russian, Portuguese, Ukrainian, Belarusian, Unknown }

    public static class Application
    {
        public static readonly List<string> openedURLs = new List<string>();
        internal static AsyncOperation loading;
        public static int loadedLevel { get; internal set; }
        public static int targetFrameRate = -1;

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only these seven cultures map, in the enum's order; any other gives Unknown,
                // where Unity distinguishes many more languages.
                int index = Array.IndexOf(new[] { "en", "es", "fr", "ru", "pt", "uk", "be" }, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
                return index < 0 ? SystemLanguage.Unknown : (SystemLanguage)index;
            }
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return loading = new AsyncOperation { level = index };
        }

        public static void OpenURL(string url)
        {
            // Only logs and records the URL; nothing is opened, unlike Unity.
            Debug.Log("OpenURL: " + url);
            openedURLs.Add(url);
        }
    }

    /// <summary>Reads Resources/ beside the program: a .prefab file is a tag line, then one component type a line; any other file is a TextAsset.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Each call reads the file anew and returns a new object, where Unity returns the same
            // loaded asset for the same path.
            Object asset = file == null ? null : Read(file);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            return Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(f => f).Select(Read).OfType<T>().ToArray() : new T[0];
        }

        static Object Read(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            if (Path.GetExtension(file) != ".prefab")
                return new TextAsset { name = name, text = File.ReadAllText(file) };
            string[] lines = File.ReadAllLines(file);
            GameObject prefab = new GameObject(name) { tag = lines[0] };
            GameObject.scene.Remove(prefab);
            foreach (string type in lines.Skip(1))
                prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(type)).First(t => t != null));
            return prefab;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            // Accepts any name and returns true, where Unity returns false for a parameter the
            // mixer does not expose.
            floats[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return floats.TryGetValue(name, out value);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
