// Stand-in for the Unity engine (namespace UnityEngine): only the members the scripts call, written
// from their callers, plus Host, the engine's own part that the example drives (scenes, assets,
// frames, keys). What a player would see or hear is printed, one line each. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's part: scene builders and Resources assets by name, frames of a fixed step, key
    /// presses and the printed lines.
    /// </summary>
    public static class Host
    {
        public const float Step = 0.02f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        public static readonly List<string> Printed = new List<string>();
        /// <summary>The scene's objects in creation order, inactive ones included.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static bool HasQuit;

        internal static List<GameObject> loading;
        internal static readonly HashSet<Component> awoken = new HashSet<Component>();
        internal static readonly HashSet<Component> started = new HashSet<Component>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static string nextScene;
        internal static double time;
        internal static int frame;

        public static void Print(string line)
        {
            Printed.Add(line);
            Console.WriteLine(line);
        }

        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>Builds an asset: its objects stay out of the scene and never wake.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            GameObject root = null;
            foreach (var go in Build(() => root = build()))
            {
                Objects.Remove(go);
            }
            return root;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frame++;
            time += Step * Time.timeScale;
            down = pressed;
            pressed = new HashSet<KeyCode>();
            var scripts = Objects.Where(g => g.live && g.activeInHierarchy).SelectMany(g => g.components)
                .OfType<MonoBehaviour>().Where(m => m.enabled).ToList();
            foreach (var m in scripts.Where(m => started.Add(m)).ToList())
            {
                Call(m, "Start");
            }
            foreach (var m in scripts.Where(m => m && m.enabled && m.gameObject.activeInHierarchy))
            {
                Call(m, "Update");
            }
            foreach (var r in routines.ToArray().Where(r => r.Due))
            {
                r.Step();
            }
            var dying = doomed.ToArray();
            doomed.Clear();
            foreach (var go in dying)
            {
                Kill(go);
            }
            if (nextScene != null)
            {
                foreach (var go in Objects.Where(g => g.transform.parent == null && !g.kept).ToArray())
                {
                    Kill(go);
                }
                string name = nextScene;
                nextScene = null;
                Print("scene loaded: " + name);
                Wake(Build(Scenes[name]));
            }
        }

        /// <summary>A restart: every object, persistent ones too, is gone without a message.</summary>
        public static void Reset()
        {
            foreach (var go in Objects.Where(g => g.transform.parent == null).ToArray())
            {
                Bury(go);
            }
            routines.Clear();
            doomed.Clear();
            pressed.Clear();
            nextScene = null;
            Time.timeScale = 1;
            HasQuit = false;
            Printed.Clear();
        }

        /// <summary>Objects made while building wait, unwoken, until all of them are wired.</summary>
        internal static List<GameObject> Build(Action build)
        {
            var outer = loading;
            var built = loading = new List<GameObject>();
            try
            {
                build();
            }
            finally
            {
                loading = outer;
            }
            return built;
        }

        internal static void Wake(List<GameObject> built)
        {
            foreach (var go in built)
            {
                go.live = true;
                if (go.activeInHierarchy)
                {
                    foreach (var c in go.components.ToArray())
                    {
                        Switch(c, true);
                    }
                }
            }
        }

        internal static void Switch(GameObject go, bool on)
        {
            foreach (var c in go.components.ToArray())
            {
                Switch(c, on);
            }
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.live && child.gameObject.activeSelf)
                {
                    Switch(child.gameObject, on);
                }
            }
        }

        internal static void Switch(Component c, bool on)
        {
            if (on && awoken.Add(c))
            {
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled)
            {
                Call(c, on ? "OnEnable" : "OnDisable");
            }
            if (!on)
            {
                routines.RemoveAll(r => r.owner == c);
            }
        }

        internal static void Kill(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            if (go.live && go.activeInHierarchy)
            {
                Switch(go, false);
            }
            go.transform.parent = null;
            Bury(go);
        }

        static void Bury(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components)
            {
                c.destroyed = true;
                awoken.Remove(c);
                started.Remove(c);
            }
            routines.RemoveAll(r => go.components.Contains(r.owner));
            Objects.Remove(go);
            foreach (var child in go.transform.children.ToArray())
            {
                Bury(child.gameObject);
            }
        }

        /// <summary>
        /// Calls a method by name, private or public, where the target has one; an exception is
        /// printed and the game goes on, as in the engine's console.
        /// </summary>
        internal static object Call(object target, string method, params object[] args)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m != null)
                {
                    return Guard(() => m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null));
                }
            }
            return null;
        }

        internal static object Guard(Func<object> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                Print("exception: " + e.GetType().Name + ": " + e.Message);
                return null;
            }
        }
    }

    internal class Routine
    {
        internal MonoBehaviour owner;
        internal IEnumerator it;
        int after;
        double at;

        internal bool Due
        {
            get { return Host.routines.Contains(this) && Host.frame > after && Host.time >= at - 1e-4; }
        }

        internal void Step()
        {
            if (!(bool)(Host.Guard(() => it.MoveNext()) ?? false))
            {
                Host.routines.Remove(this);
                return;
            }
            after = Host.frame;
            at = Host.time + ((it.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Alive(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        /// <summary>A destroyed object equals null and converts to false.</summary>
        public static bool operator ==(Object a, Object b)
        {
            return a is null || b is null ? !Alive(a) && !Alive(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        /// <summary>Using a destroyed object throws, as in the engine.</summary>
        internal void Check()
        {
            if (destroyed)
            {
                // Unity throws MissingReferenceException on such use; this stub throws
                // InvalidOperationException.
                throw new InvalidOperationException("The " + GetType().Name + " has been destroyed");
            }
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(GameObject obj)
        {
            // Only whole objects can be destroyed here. Unity's Destroy also takes a component or
            // an asset, and an optional delay.
            Host.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }

        /// <summary>A copy in the scene whose references into the original point into the copy.</summary>
        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Host.Wake(Host.Build(() =>
            {
                // The original must be a GameObject here, whereas Unity also accepts a component
                // and returns that component on the copy.
                copy = Copy((GameObject)original, map);
                foreach (var c in map.Values.OfType<Component>())
                {
                    Rewire(c, map);
                }
            }));
            return copy;
        }

        static GameObject Copy(GameObject go, Dictionary<Object, Object> map)
        {
            // The copy keeps its original's name, whereas Unity appends "(Clone)" to the name of
            // the root copy.
            var copy = new GameObject(go.name) { tag = go.tag };
            copy.SetActive(go.activeSelf);
            copy.transform.localPosition = go.transform.localPosition;
            copy.transform.localRotation = go.transform.localRotation;
            copy.transform.localScale = go.transform.localScale;
            map[go] = copy;
            map[go.transform] = copy.transform;
            foreach (var c in go.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.MemberwiseClone();
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in go.transform.children)
            {
                Copy(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }

        static void Rewire(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(c);
                    if (value is Object o && map.ContainsKey(o))
                    {
                        f.SetValue(c, map[o]);
                    }
                    else if (value is IList list && !(value is Array))
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (var e in list)
                        {
                            copy.Add(e is Object eo && map.ContainsKey(eo) ? map[eo] : e);
                        }
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        /// <summary>Active scene objects only, never assets.</summary>
        static IEnumerable<Component> Found(Type type)
        {
            return Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType);
        }

        public static Object FindObjectOfType(Type type)
        {
            return Found(type).FirstOrDefault();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Found(type).ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Found(typeof(T)).Cast<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live;
        internal bool kept;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.Objects.Add(this);
            if (Host.loading != null)
            {
                Host.loading.Add(this);
            }
            else
            {
                live = true;
            }
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            Check();
            if (activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelf = value;
            if (live && was != activeInHierarchy)
            {
                Host.Switch(this, value);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (live && activeInHierarchy)
            {
                Host.Switch(c, true);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        /// <summary>
        /// An undefined tag just gives an empty array here, whereas Unity throws for a tag that is
        /// not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.Objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        /// <summary>
        /// A message no component handles is silently dropped here, whereas Unity's default options
        /// log a "has no receiver" error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
            {
                if (value == null)
                {
                    Host.Call(c, methodName);
                }
                else
                {
                    Host.Call(c, methodName, value);
                }
            }
        }
    }

    public class Component : Object
    {
        GameObject _gameObject;

        public GameObject gameObject
        {
            get
            {
                Check();
                return _gameObject;
            }
            internal set { _gameObject = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        /// <summary>Itself first, then its parents.</summary>
        public T GetComponentInParent<T>() where T : Component
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting it keeps localPosition.</summary>
        public Transform parent
        {
            get { return _parent; }
            // Unity's parent setter keeps the world position by default; this one keeps the local
            // one, so reparenting can move an object.
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, whereas Unity transforms the local
            // position by them.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform FindChild(string name)
        {
            // Only a direct child's exact name matches, whereas Unity's lookup also accepts a path
            // such as "a/b".
            return children.FirstOrDefault(c => c.name == name);
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        /// <summary>A disabled script gets OnDisable and no Update.</summary>
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (gameObject.live && gameObject.activeInHierarchy)
                {
                    Host.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Host.Call(this, methodName));
        }

        /// <summary>Runs to its first yield at once.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { owner = this, it = routine };
            Host.routines.Add(r);
            r.Step();
        }

        public void StopAllCoroutines()
        {
            Host.routines.RemoveAll(r => r.owner == this);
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

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Renderer : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Host.Print(name + " effect plays");
        }
    }

    public class AudioClip : Object
    {
        /// <summary>A blank clip under a name.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Print("music: " + clip.name);
        }

        public void Stop()
        {
            if (isPlaying)
            {
                isPlaying = false;
                Host.Print("music stopped: " + clip.name);
            }
        }

        void OnDisable()
        {
            Stop();
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            // The position and volume are ignored and no object is created, whereas Unity makes a
            // temporary object that plays the clip.
            Host.Print("sound: " + clip.name);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
        }
    }

    /// <summary>A rotation kept as its Euler angles.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = euler };
        }
    }

    /// <summary>Kept in a small text file in the working folder, as on a device.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Every change is written to the file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or a normal quit.
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        /// <summary>At the end of the frame every object not kept is destroyed and the scene built.</summary>
        public static void LoadLevel(string name)
        {
            Host.nextScene = name;
        }

        public static void OpenURL(string url)
        {
            Host.Print("url: " + url);
        }

        public static void Quit()
        {
            Host.HasQuit = true;
            Host.Print("quit");
        }
    }

    public enum KeyCode
    {
        Escape,
    }

    public static class Input
    {
        /// <summary>True in the frame after the host presses the key.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.down.Contains(key);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime
        {
            // It is a fixed step scaled by timeScale, whereas Unity measures the real time of each
            // frame.
            get { return Host.Step * timeScale; }
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Host.Assets.TryGetValue(path, out var asset) ? asset : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // A null message throws here, whereas Unity logs "Null".
            Host.Print(message.ToString());
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            // NextDouble is below 1, so max is never returned, whereas Unity's float Range can
            // return max.
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
