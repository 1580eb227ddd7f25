// Part of the Unity stand-in (see UnityEngine.cs): the engine's runtime, not Unity's. example/
// registers scenes and prefabs here and feeds frames, taps and keys; the scripts' Awake, Start,
// FixedUpdate, Update, OnTriggerEnter2D and coroutines are called as Unity calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60, FixedTime = 0.02f;
        public static bool quit;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static string activeScene, pendingScene;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>(), fresh = new List<MonoBehaviour>();
        static List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static float fixedTime;
        static Transform pressed;

        public static void Scene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void Resource(string path, GameObject prefab)
        {
            Resources.assets[path] = prefab;
        }

        /// <summary>Forgets every object and the time, as a new start of the program has them.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray())
                Object.Destroy(go);
            behaviours.Clear();
            routines.Clear();
            touching.Clear();
            keys.Clear();
            activeScene = pendingScene = null;
            pressed = null;
            quit = false;
            Time.timeScale = 1;
            Time.time = fixedTime = 0;
        }

        public static void Load(string scene)
        {
            pendingScene = scene;
            LoadPending();
        }

        /// <summary>Runs build, then Awake on each behaviour it created, in creation order.</summary>
        internal static T Build<T>(Func<T> build)
        {
            building++;
            T built = build();
            if (--building == 0)
            {
                MonoBehaviour[] created = fresh.ToArray();
                fresh.Clear();
                foreach (MonoBehaviour b in created)
                    Created(b);
            }
            return built;
        }

        internal static void Created(MonoBehaviour b)
        {
            if (building > 0)
            {
                fresh.Add(b);
                return;
            }
            behaviours.Add(b);
            if (!b.destroyed)
                Call(b, "Awake");
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        public static void Frame()
        {
            fixedTime += FrameTime * Time.timeScale;
            while (fixedTime >= FixedTime - 1e-5f)
            {
                fixedTime -= FixedTime;
                Send("FixedUpdate");
                Triggers();
            }
            Send("Update");
            Time.time += FrameTime * Time.timeScale;
            var due = routines.Where(r => r.owner.destroyed || r.wake <= Time.time + 1e-5f).ToList();
            routines.RemoveAll(due.Contains);
            foreach (var r in due)
                if (!r.owner.destroyed)
                    Run(r.owner, r.routine);
            keys.Clear();
            behaviours.RemoveAll(b => b.destroyed);
            LoadPending();
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
                Frame();
        }

        /// <summary>Holds key down for one frame.</summary>
        public static void Key(KeyCode key)
        {
            keys.Add(key);
            Frame();
        }

        /// <summary>A tap of another finger: a press held with Down stays held.</summary>
        public static void Tap(float x, float y)
        {
            Transform held = pressed;
            Down(x, y);
            Up();
            pressed = held;
        }

        /// <summary>
        /// Presses the topmost enabled Graphic that holds the point; pointer down goes to the nearest
        /// IPointerDownHandler on it or up its parents.
        /// </summary>
        public static void Down(float x, float y)
        {
            Graphic hit = GameObject.all.Where(g => g.transform.parent == null).Reverse()
                .Select(root => Raycast(root.transform, new Vector2(x, y))).FirstOrDefault(g => g != null);
            pressed = hit == null ? null : hit.transform;
            if (pressed != null)
                Nearest<IPointerDownHandler>(pressed)?.OnPointerDown(new PointerEventData());
            Frame();
        }

        /// <summary>Releases the press: pointer up, then the click of the nearest Button or Toggle.</summary>
        public static void Up()
        {
            Transform at = pressed;
            pressed = null;
            if (at != null && !at.destroyed)
            {
                Nearest<IPointerUpHandler>(at)?.OnPointerUp(new PointerEventData());
                // The click goes to the Button or Toggle nearest the pressed object wherever the
                // release happens, with no interactable check. Unity clicks only when the pointer
                // comes up over the same object.
                for (; at != null; at = at.parent)
                {
                    if (at.GetComponent<Button>() is Button button)
                    {
                        button.onClick.Invoke();
                        break;
                    }
                    if (at.GetComponent<Toggle>() is Toggle toggle)
                    {
                        toggle.isOn = !toggle.isOn;
                        break;
                    }
                }
            }
            Frame();
        }

        /// <summary>The topmost hit under t: a later sibling, or a child, lies above an earlier one.</summary>
        static Graphic Raycast(Transform t, Vector2 point)
        {
            for (int i = t.childCount - 1; i >= 0; i--)
                if (Raycast(t.GetChild(i), point) is Graphic above)
                    return above;
            Graphic g = t.GetComponent<Graphic>();
            Vector3 at = t.position;
            Vector2 size = ((RectTransform)t).sizeDelta;
            if (g != null && g.enabled && Math.Abs(point.x - at.x) <= size.x / 2 && Math.Abs(point.y - at.y) <= size.y / 2
                && g.IsRaycastLocationValid(point, null))
                return g;
            return null;
        }

        static T Nearest<T>(Transform t) where T : class
        {
            for (; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found)
                    return found;
            return null;
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.destroyed || !b.enabled)
                    continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                if (message != null && !b.destroyed)
                    Call(b, message);
            }
        }

        /// <summary>OnTriggerEnter2D to both objects, once each time their boxes start to overlap.</summary>
        static void Triggers()
        {
            var colliders = GameObject.all.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null && c.enabled).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Any two enabled colliders whose boxes overlap get OnTriggerEnter2D here. No
            // Rigidbody2D or trigger flag is needed, unlike Unity, which requires both.
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    if (Math.Abs(pa.x - pb.x) >= (a.size.x + b.size.x) / 2 || Math.Abs(pa.y - pb.y) >= (a.size.y + b.size.y) / 2)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    Enter(a, b);
                    Enter(b, a);
                }
            touching = now;
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            if (self.destroyed || other.destroyed)
                return;
            foreach (MonoBehaviour b in behaviours.Where(b => b.gameObject == self.gameObject).ToArray())
                Call(b, "OnTriggerEnter2D", other);
        }

        static void LoadPending()
        {
            if (pendingScene == null)
                return;
            foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToArray())
                Object.Destroy(go);
            behaviours.RemoveAll(b => b.destroyed);
            activeScene = pendingScene;
            pendingScene = null;
            Build(() => { scenes[activeScene](); return 0; });
            // Start runs before the new scene's first frame.
            Send(null);
        }

        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A message method that returns IEnumerator, such as a coroutine Start, only builds
            // its enumerator here and none of its body runs, unlike Unity, which starts it as a
            // coroutine.
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
