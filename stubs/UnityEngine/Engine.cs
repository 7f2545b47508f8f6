// Stand-in for the Unity engine: the frame loop, driven by the host, with its timers, 2D triggers, taps and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroying = new List<Object>();
        internal static (string name, Action build)[] scenes;
        internal static int loaded;
        internal static int loading = -1;
        static List<(MonoBehaviour owner, double due, Action act)> timers = new List<(MonoBehaviour, double, Action)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double clock;

        // Starts the player with the build settings' scenes: the game's BeforeSplashScreen methods, then scene 0.
        public static void Start(params (string name, Action build)[] buildSettings)
        {
            scenes = buildSettings;
            Time.timeScale = 1;
            SplashScreen.isFinished = false;
            foreach (MethodInfo m in Assembly.Load("Assembly-CSharp").GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType == RuntimeInitializeLoadType.BeforeSplashScreen)
                    m.Invoke(null, null);
            SpinWait.SpinUntil(() => SplashScreen.isFinished, 2000);
            loading = 0;
            Load();
        }

        // One frame of dt seconds; input (a click or a tap) comes between the physics and the Updates.
        public static void Frame(float dt, Action input = null)
        {
            Time.deltaTime = dt * Time.timeScale;
            clock += Time.deltaTime;
            MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour b in live)
                if (!b.started && IsLive(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            Physics();
            if (input != null)
                Guard(input);
            foreach (MonoBehaviour b in live)
                if (IsLive(b))
                    Send(b, "Update");

            timers.RemoveAll(t => t.owner is { destroyed: true });
            var due = timers.Where(t => t.due <= clock).ToList();
            timers.RemoveAll(t => t.due <= clock);
            foreach (var t in due)
                Guard(t.act);

            foreach (Object o in destroying.ToArray())
                Kill(o);
            destroying.Clear();
            if (loading >= 0)
                Load();
        }

        public static void Tap(GameObject go, float dt)
        {
            Frame(dt, () =>
            {
                SendAll(go, "OnMouseDown");
                SendAll(go, "OnMouseUp");
            });
        }

        internal static void Schedule(MonoBehaviour owner, float time, Action act)
        {
            timers.Add((owner, clock + time, act));
        }

        internal static object Send(MonoBehaviour b, string method, params object[] args)
        {
            if (b.destroyed)
                return null;
            if (!methods.TryGetValue((b.GetType(), method), out MethodInfo m))
                methods[(b.GetType(), method)] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }

        static void SendAll(GameObject go, string method, params object[] args)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                Send(b, method, args);
        }

        static void Guard(Action act)
        {
            try
            {
                act();
            }
            catch (Exception e)
            {
                Debug.Log(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        static bool IsLive(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

        static void Physics()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                if (body.constraints != RigidbodyConstraints2D.FreezeAll)
                    body.transform.position += body.velocity * Time.deltaTime;

            CircleCollider2D[] all = Object.FindObjectsOfType<CircleCollider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if (Vector3.Distance(all[i].transform.position, all[j].transform.position) <= all[i].radius + all[j].radius)
                        now.Add((all[i], all[j]));
            foreach (var pair in now)
                Trigger(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching)
                if (!now.Contains(pair))
                    Trigger(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Trigger((Collider2D a, Collider2D b) pair, string method)
        {
            SendAll(pair.a.gameObject, method, pair.b);
            SendAll(pair.b.gameObject, method, pair.a);
        }

        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is Component c)
                c.gameObject.components.Remove(c);
            if (o is GameObject go)
            {
                objects.Remove(go);
                go.transform.parent?.children.Remove(go.transform);
                foreach (Transform child in go.transform.children.ToArray())
                    Kill(child.gameObject);
                foreach (Component component in go.components)
                    component.destroyed = true;
            }
        }

        static void Load()
        {
            foreach (GameObject o in objects.ToArray())
                Kill(o);
            timers.Clear();
            touching.Clear();
            destroying.Clear();
            loaded = loading;
            loading = -1;
            scenes[loaded].build();
        }
    }
}
