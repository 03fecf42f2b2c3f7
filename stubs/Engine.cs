// A plain stand-in for the Unity engine's own side: the scene's objects, the frames that call the
// scripts' methods by name, and plain physics (velocity and drag move a body; sphere contacts send
// messages; no gravity, no bounce).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float fixedDeltaTime = 0.02f;
        public static readonly List<GameObject> objects = new();
        internal static readonly List<GameObject> destroyed = new();
        static HashSet<(Collider, Collider)> contacts = new();

        // Replaces the scene's objects with those of scene index of the build list.
        public static void Load(int index)
        {
            objects.Clear();
            destroyed.Clear();
            contacts.Clear();
            SceneManager.active = index;
            SceneManager.scenes[index].build();
            StartScripts();
        }

        public static void Frame()
        {
            StartScripts();
            float step = fixedDeltaTime * Time.timeScale;
            Time.deltaTime = step;
            if (Time.timeScale > 0)
            {
                Time.time += step;
                Send(Active<MonoBehaviour>(), "FixedUpdate");
                Physics(step);
            }
            Send(Active<MonoBehaviour>(), "Update");
            EndFrame();
        }

        // Destroys what was destroyed and loads what was asked for since the last frame.
        public static void EndFrame()
        {
            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            if (SceneManager.toLoad is int index)
            {
                SceneManager.toLoad = null;
                Load(index);
            }
        }

        static void StartScripts()
        {
            foreach (var script in Active<MonoBehaviour>().Where(s => !s.started))
            {
                script.started = true;
                Send(new[] { script }, "Start");
            }
        }

        // The components of type T on the scene's active objects.
        internal static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

        static void Physics(float step)
        {
            foreach (var body in Active<Rigidbody>())
            {
                body.velocity *= 1 - body.drag * step;
                body.transform.position += body.velocity * step;
            }
            var colliders = Active<Collider>();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (a.gameObject == b.gameObject
                        || (a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    if (contacts.Contains((a, b)) || a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null)
                    {
                        continue;
                    }
                    var trigger = a.isTrigger || b.isTrigger;
                    foreach (var (self, other) in new[] { (a, b), (b, a) })
                    {
                        Send(self.gameObject.components.OfType<MonoBehaviour>().ToList(), trigger ? "OnTriggerEnter" : "OnCollisionEnter",
                            trigger ? other : new Collision(other.gameObject));
                    }
                }
            }
            contacts = touching;
        }

        // Calls the method of that name on each script, private ones included, as Unity does.
        static void Send(IEnumerable<MonoBehaviour> scripts, string message, params object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (var script in scripts)
            {
                MethodInfo method = null;
                for (var type = script.GetType(); method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethod(message, flags);
                }
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            }
        }
    }
}
