// Stands in for the Unity engine: the scene and the player loop, which the host runs one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static bool building;
        internal static int? pendingScene;
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();
        private static readonly Dictionary<GameObject, double> destroys = new Dictionary<GameObject, double>();
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        private static double time;

        public static void AddScene(int index, Action build)
        {
            scenes[index] = build;
        }

        public static void Open(int index)
        {
            Input.Clear();
            Load(index);
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            // Awake and Start run here, at the first frame after an object joins the scene; Unity
            // calls Awake as soon as an object is created or instantiated.
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(awoken.Add))
            {
                Send(behaviour, "Awake");
            }

            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(started.Add))
            {
                Send(behaviour, "Start");
            }

            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>())
            {
                Send(behaviour, "Update");
            }

            foreach (Animator animator in Components<Animator>())
            {
                animator.UpdateState();
            }

            // Bodies move only by their stored velocity, with no gravity, unlike Unity, where a
            // Rigidbody falls under gravity by default.
            foreach (Rigidbody body in Components<Rigidbody>())
            {
                body.transform.position = body.transform.position + body.velocity * deltaTime;
            }

            Touch();
            foreach (GameObject due in destroys.Where(d => d.Value <= time + 1e-6).Select(d => d.Key).ToList())
            {
                destroys.Remove(due);
                scene.Remove(due);
            }

            if (pendingScene is int index)
            {
                Load(index);
            }

            Input.EndFrame();
        }

        public static void DrawGizmos()
        {
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>())
            {
                Send(behaviour, "OnDrawGizmos");
            }
        }

        internal static List<T> Components<T>() => scene.SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Destroy(GameObject obj, float delay)
        {
            destroys[obj] = Math.Min(destroys.GetValueOrDefault(obj, double.MaxValue), time + delay);
        }

        private static void Load(int index)
        {
            pendingScene = null;
            scene.Clear();
            destroys.Clear();
            contacts.Clear();
            awoken.Clear();
            started.Clear();
            building = true;
            scenes[index]();
            building = false;
        }

        private static void Touch()
        {
            List<Collider> colliders = Components<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].bounds.Intersects(colliders[j].bounds))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }

            foreach ((Collider a, Collider b) in now.Except(contacts))
            {
                bool trigger = a.isTrigger || b.isTrigger;
                Send(a.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)b : new Collision(b));
                Send(b.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)a : new Collision(a));
            }

            // Only collision exits are sent here; Unity also sends OnTriggerExit when a trigger
            // contact ends.
            foreach ((Collider a, Collider b) in contacts.Except(now).Where(c => !c.Item1.isTrigger && !c.Item2.isTrigger))
            {
                Send(a.gameObject, "OnCollisionExit", new Collision(b));
                Send(b.gameObject, "OnCollisionExit", new Collision(a));
            }

            contacts = now;
        }

        private static void Send(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().Where(_ => scene.Contains(target)).ToList())
            {
                Send(behaviour, message, argument);
            }
        }

        private static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, arguments);
        }
    }
}
