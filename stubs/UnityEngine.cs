// Stand-in for the Unity engine, which can't run here; it is not Unity. It holds only the types and
// members that the scripts in src/ call, and Host, through which example/ plays the engine's part:
// it registers scenes and prefabs, then feeds frames of time, taps and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        static Object Live(Object o) { return o is null || o.destroyed ? null : o; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(Live(a), Live(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Host.Build(() =>
            {
                // Only a GameObject made by GameObject.Prefab can be copied: the copy is whatever
                // its build function returns, unlike Unity, which clones the given object, scene
                // objects included.
                GameObject copy = ((GameObject)(Object)original).prefab();
                if (parent != null)
                    copy.transform.SetParent(parent, false);
                return (T)(Object)copy;
            });
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Host.Build(() =>
            {
                GameObject copy = ((GameObject)(Object)original).prefab();
                copy.transform.localPosition = position;
                copy.transform.localRotation = rotation;
                return (T)(Object)copy;
            });
        }

        /// <summary>
        /// Destruction happens at once, detaching the object and marking its children destroyed,
        /// and any Object other than a GameObject is ignored, unlike Unity, which defers
        /// destruction to the end of the frame and also destroys components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && !go.destroyed)
            {
                go.transform.SetParent(null, false);
                go.Kill();
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal Func<GameObject> prefab;
        internal bool kept;
        List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            all.Add(this);
        }

        GameObject(string name, Func<GameObject> build)
        {
            this.name = name;
            prefab = build;
        }

        /// <summary>A prefab: outside every scene, built afresh by build at each Instantiate.</summary>
        public static GameObject Prefab(string name, Func<GameObject> build)
        {
            return new GameObject(name, build);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default(T);
        }

        /// <summary>Creates the component whatever its constructor's access.</summary>
        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
                Host.Created(b);
            return c;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        /// <summary>By path "A/B/C" from a root, or by bare name anywhere.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject go in all)
            {
                if (go.name != parts[0] || (parts.Length > 1 && go.transform.parent != null))
                    continue;
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = t.children.FirstOrDefault(c => c.gameObject.name == parts[i]);
                if (t != null)
                    return t.gameObject;
            }
            return null;
        }

        internal void Kill()
        {
            destroyed = true;
            all.Remove(this);
            foreach (Component c in components)
                c.destroyed = true;
            foreach (Transform child in transform.children)
                child.gameObject.Kill();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.Run(this, routine);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>The localPositions added up from the root.</summary>
        public Vector3 position
        {
            // Rotation and scale are not applied, unlike Unity's world position, and there is no
            // setter.
            get { return parent == null ? localPosition : parent.position + localPosition; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (this.parent != null)
                this.parent.children.Remove(this);
            this.parent = parent;
            if (parent != null)
                parent.children.Add(this);
            // Only the position is kept; Unity would keep the world rotation and scale as well.
            if (worldPositionStays)
                localPosition = world - (parent == null ? Vector3.zero : parent.position);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin, offsetMax, sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            // Always centred and sized by sizeDelta alone, unlike Unity, which works it out from
            // anchors, offsets and the pivot.
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x; this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        /// <summary>
        /// Only x and y, unformatted, unlike Unity, which shows all three components rounded.
        /// </summary>
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static readonly Quaternion identity = new Quaternion();

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = euler };
        }
    }

    /// <summary>A named placeholder: no art.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A named placeholder: no sound.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log(gameObject.name + " plays " + (clip == null ? "nothing" : clip.name));
        }

        public void Pause()
        {
            isPlaying = false;
            Debug.Log(gameObject.name + " paused");
        }
    }

    /// <summary>A box of size around its object's position.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size;
    }

    public class Camera : Behaviour
    {
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            // A path that was never registered throws KeyNotFoundException, unlike Unity, which
            // returns null.
            return assets[path];
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
    }

    /// <summary>Kept in the file that path names, when one is named.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static string path
        {
            get { return file; }
            set
            {
                file = value;
                values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
            }
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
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
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // Nothing exits here, unlike Unity's player; the flag is left for Host.
            Host.quit = true;
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Host.keys.Contains(key);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static float Min(float a, float b) { return Math.Min(a, b); }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The camera is ignored and the point is only offset by the rectangle's summed
            // position, always returning true, unlike Unity, which projects through the camera and
            // returns false when the ray misses the plane.
            Vector3 at = rect.position;
            localPoint = new Vector2(screenPoint.x - at.x, screenPoint.y - at.y);
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Android's Java side can't run here: a call is logged with its method's name.</summary>
    public class AndroidJavaObject
    {
        string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaObject " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }
}
