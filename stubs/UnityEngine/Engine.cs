// A stand-in for the Unity engine, not the engine: the frame loop that the host drives, the console log
// of what a player sees and hears, time, input, scenes, coroutines, 2D overlaps and the pointer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator steps; public float at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> toDestroy = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Action> pointer = new List<Action>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;

        /// <summary>Every line printed so far, with its game time.</summary>
        public static readonly List<string> log = new List<string>();

        public static void Log(string text)
        {
            if (building) return;
            string line = $"[{Time.time:0.00}] {text}";
            log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Sets a shown value and logs the line, unless it is set again to what it was.</summary>
        internal static void Change<T>(ref T field, T value, string line)
        {
            if (!Equals(field, value)) Log(line);
            field = value;
        }

        /// <summary>Drops every object, routine and input, and sets the clock back to zero.</summary>
        public static void Reset()
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear(); toDestroy.Clear(); routines.Clear(); pointer.Clear(); contacts.Clear(); log.Clear();
            Time.frame = 0;
            Application.quitting = false;
            Input.Clear();
            SceneManager.pending = -1;
        }

        /// <summary>Takes a host-made object out of the scene: it is kept only to be instantiated.</summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            go.prefab = true;
            return go;
        }

        /// <summary>One frame: input, FixedUpdate, 2D overlaps, the pointer, Update, coroutines, destroys, a pending scene load.</summary>
        public static void Frame()
        {
            Time.frame++;
            Input.NextFrame();
            Call("FixedUpdate");
            Physics();
            foreach (var action in pointer.ToList()) action();
            pointer.Clear();
            Call("Update");
            foreach (var r in routines.ToList())
                if (!r.owner) routines.Remove(r);
                else if (Time.time >= r.at - 0.001f) { routines.Remove(r); Step(r); }
            foreach (var go in toDestroy.ToList())
            {
                go.destroyed = true;
                objects.Remove(go);
                Log(go.name + " destroyed");
            }
            toDestroy.Clear();
            if (SceneManager.pending >= 0) LoadScene();
        }

        internal static void OnPointer(Action action) => pointer.Add(action);

        /// <summary>In the scene, not destroyed and active: found, updated and sent messages.</summary>
        internal static bool IsLive(GameObject go) => !go.destroyed && !go.prefab && go.activeInHierarchy;

        internal static IEnumerable<GameObject> Live() => objects.Where(IsLive).ToList();

        static IEnumerable<MonoBehaviour> Behaviours(GameObject go) => go.components.OfType<MonoBehaviour>().ToList();

        internal static void Send(object target, string method, params object[] args)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, method), out var m))
                methods[(type, method)] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Log("Exception in " + type.Name + "." + method + ": " + e.InnerException); }
        }

        /// <summary>Sends a message to the behaviours of an active object, as Unity does.</summary>
        internal static void SendMessage(GameObject go, string method, params object[] args)
        {
            if (!IsLive(go)) return;
            foreach (var b in Behaviours(go)) Send(b, method, args);
        }

        static void Call(string method)
        {
            foreach (var go in Live())
                foreach (var b in Behaviours(go))
                    if (!b.started && !go.dying) { b.started = true; Send(b, "Start"); }
            foreach (var go in Live())
                foreach (var b in Behaviours(go))
                    if (b.started && !go.destroyed) Send(b, method);
        }

        static void Awaken(GameObject go)
        {
            if (!IsLive(go)) return;
            foreach (var b in Behaviours(go))
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
        }

        internal static void AwakeAll()
        {
            foreach (var go in objects.ToList()) Awaken(go);
        }

        internal static T Clone<T>(T original, out GameObject go) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            go = new GameObject(source.name + "(Clone)") { tag = source.tag };
            go.transform.position = source.transform.position;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var copy = c.Copy();
                copy.gameObject = go;
                if (copy is Behaviour b) b.awoken = b.started = false;
                go.components.Add(copy);
            }
            if (original is GameObject) return (T)(Object)go;
            return (T)(Object)go.components.First(c => c.GetType() == original.GetType());
        }

        internal static T Placed<T>(T clone, GameObject go)
        {
            Log($"{go.name} appears at {go.transform.position}");
            Awaken(go);
            return clone;
        }

        internal static void Destroy(GameObject go)
        {
            if (go.dying) return;
            go.dying = true;
            toDestroy.Add(go);
        }

        static void LoadScene()
        {
            int index = SceneManager.pending;
            SceneManager.pending = -1;
            foreach (var go in objects.Where(go => !go.kept).ToList())
            {
                go.destroyed = true;
                objects.Remove(go);
            }
            SceneManager.active = index;
            Log("Scene " + index + " loaded");
            building = true;
            try { SceneManager.builder(index); }
            finally { building = false; }
            AwakeAll();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Step(new Routine { owner = owner, steps = steps });
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.steps.MoveNext(); }
            catch (Exception e) { Log("Exception in coroutine of " + r.owner.GetType().Name + ": " + e); return; }
            if (!more) return;
            // Any yield other than WaitForSeconds waits exactly one frame; in Unity, yielding a
            // nested coroutine waits until that coroutine finishes.
            r.at = Time.time + (r.steps.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
            routines.Add(r);
        }

        static void Physics()
        {
            foreach (var body in Live().Select(go => go.GetComponent<Rigidbody2D>()).Where(rb => rb != null))
                body.Move();
            var colliders = Live().Select(go => go.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            foreach (var pair in contacts.ToList())
                if (!colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2) || !pair.Item1.Overlaps(pair.Item2))
                {
                    contacts.Remove(pair);
                    // Trigger pairs that separate get no message here, while Unity sends
                    // OnTriggerExit2D.
                    if (!pair.Item1.isTrigger && !pair.Item2.isTrigger) Touch(pair.Item1, pair.Item2, "OnCollisionExit2D");
                }
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)
                        || !a.Overlaps(b) || !contacts.Add((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendMessage(a.gameObject, "OnTriggerEnter2D", b);
                        SendMessage(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else Touch(a, b, "OnCollisionEnter2D");
                }
        }

        static void Touch(Collider2D a, Collider2D b, string method)
        {
            SendMessage(a.gameObject, method, new Collision2D(b.gameObject));
            SendMessage(b.gameObject, method, new Collision2D(a.gameObject));
        }
    }

    public static class Time
    {
        internal static int frame;
        /// <summary>
        /// The step is fixed at 0.02 s every frame, where Unity's deltaTime follows real frame
        /// time. One FixedUpdate per frame thus matches fixedDeltaTime.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        /// <summary>Game time: simulated, a fixed step a frame.</summary>
        public static float time => frame * 0.02f;
    }

    public enum KeyCode { Space }

    public static class Input
    {
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static float GetAxisRaw(string axis) => axes.TryGetValue(axis, out float v) ? v : 0;

        /// <summary>The host presses a key for the next frame.</summary>
        public static void Press(KeyCode key) => queued.Add(key);
        /// <summary>The host holds an axis at a value until it sets it again.</summary>
        public static void SetAxis(string axis, float value) => axes[axis] = value;

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(queued);
            queued.Clear();
        }

        internal static void Clear()
        {
            queued.Clear(); down.Clear(); axes.Clear();
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        public static bool quitting { get; internal set; }

        public static void Quit()
        {
            quitting = true;
            Engine.Log("Application quits");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
        /// <summary>
        /// This draws nothing; in Unity the line shows in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int pending = -1, active = -1;

        /// <summary>Set by the host: creates the objects of the scene with this build index.</summary>
        public static Action<int> builder;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The host's pointer: enters or clicks an object in the next frame.</summary>
    public static class Pointer
    {
        public static void Enter(GameObject go) => Engine.OnPointer(() => Engine.SendMessage(go, "OnMouseEnter"));

        public static void Click(GameObject go) => Engine.OnPointer(() =>
        {
            Engine.SendMessage(go, "OnMouseDown");
            if (Engine.IsLive(go)) go.GetComponent<UI.Button>()?.onClick.Invoke();
        });
    }
}
