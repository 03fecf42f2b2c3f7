// A plain stand-in for the Unity engine: only the members that the scripts of src/ and the start
// call, doing their work without rendering. Engine.cs runs the frames and the physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy keeps no rotation: the scripts only ask for Quaternion.identity.
            var copy = new GameObject(original.name);
            copy.transform.position = position;
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                // Each component is a shallow copy, so its field values, durations included, carry
                // over to the copy.
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }

        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);

        public static T FindObjectOfType<T>() where T : Object => Engine.Active<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new();

        // A prefab is kept out of the scene; Instantiate puts copies of it in.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (!prefab)
            {
                Engine.objects.Add(this);
            }
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        /// <summary>
        /// Angles simply add and are never wrapped into 0–360, unlike Unity, whose eulerAngles
        /// always reads back within that range.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            eulerAngles += new Vector3(xAngle, yAngle, zAngle);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        // The share of its velocity that a body loses per second: it slows on the floor.
        public float drag;
    }

    // A sphere around its object's position.
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public record Collision(GameObject gameObject);

    /// <summary>
    /// Equality here is the record's exact comparison of the three floats, unlike Unity, whose ==
    /// counts vectors within a tiny distance as equal.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new(1, 0, 0, 1);
        public static Color black => new(0, 0, 0, 1);
    }

    public class SerializeField : Attribute
    {
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public enum KeyCode { Escape }

    // Answers from the keys that the start holds, and presses in the current frame.
    public static class Input
    {
        public static readonly HashSet<string> held = new(), pressed = new();

        /// <summary>
        /// Gives only -1, 0 or 1 at once, and 0 when opposite keys are held; Unity's axes ramp
        /// smoothly toward these values.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? Key("right", "d") - Key("left", "a")
            : Key("up", "w") - Key("down", "s");

        static float Key(string arrow, string letter) => held.Contains(arrow) || held.Contains(letter) ? 1 : 0;

        public static bool GetKey(string name) => held.Contains(name);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString().ToLowerInvariant());
    }

    public static class Random
    {
        static readonly System.Random random = new();

        /// <summary>
        /// max is never returned here, unlike Unity, where the float Range includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        public static int Range(int min, int maxExclusive) => random.Next(min, maxExclusive);
    }

    public static class Application
    {
        public static bool hasQuit;
        public static void Quit() => hasQuit = true;
    }

    // Ints kept in a text file of key=value lines, read at first use.
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, int> ints;

        public static string path
        {
            get => file;
            set { file = value; ints = null; }
        }

        static Dictionary<string, int> Ints => ints ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new();

        public static int GetInt(string key, int defaultValue) => Ints.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Ints[key] = value;
            File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value));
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
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name, int buildIndex);

    public static class SceneManager
    {
        // The build list: each scene's name and the code that builds its objects.
        public static readonly List<(string name, Action build)> scenes = new();
        internal static int active;
        internal static int? toLoad;

        public static int sceneCountInBuildSettings => scenes.Count;
        public static Scene GetActiveScene() => new(scenes[active].name, active);

        public static void LoadScene(int sceneBuildIndex) => toLoad = sceneBuildIndex;
    }
}
