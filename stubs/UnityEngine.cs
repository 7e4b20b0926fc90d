// Stand-in for the Unity engine: only the members the scripts in src/ call, and what the host in
// example/ needs to build scenes and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, W, A, S, D, R, Q }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Compares exactly, unlike Unity, which counts two vectors as equal when they differ by
        /// less than about 1e-5.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static Vector2 ClampMagnitude(Vector2 vector, float maxLength)
        {
            float length = (float)Math.Sqrt(vector.x * vector.x + vector.y * vector.y);
            return length > maxLength ? vector * (maxLength / length) : vector;
        }
    }

    public struct Quaternion { public static Quaternion identity; }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time { public static float deltaTime; }

    public static class Input
    {
        public static KeyCode[] held;
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Application
    {
        public static bool quitting;
        public static void Quit() { quitting = true; }
    }

    public static class Resources { public static T[] FindObjectsOfTypeAll<T>() => SceneManager.objects.OfType<T>().ToArray(); }

    public class Transform { public Vector3 position; }

    public class GameObject
    {
        public string name, tag;
        public bool activeSelf = true;
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();
        public GameObject(string name) { this.name = name; SceneManager.objects.Add(this); }
        /// <summary>
        /// A tag that no object has gives null here, unlike Unity, which throws for a tag that is
        /// not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) => SceneManager.objects.FirstOrDefault(obj => obj.activeSelf && obj.tag == tag);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class SpriteRenderer : Component { public bool flipX, enabled = true; }

    /// <summary>
    /// Adds the motion as it is, unlike Unity, which checks for collisions and slides the
    /// controller along them.
    /// </summary>
    public class CharacterController : Component { public void Move(Vector3 motion) { transform.position += motion; } }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Removes the object at once, unlike Unity, which destroys it after the current Update
        /// loop ends.
        /// </summary>
        public static void Destroy(GameObject obj) { SceneManager.objects.Remove(obj); }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.transform.position = position;
            clone.components.AddRange(original.components.Select(component => component.CopyTo(clone)));
            return clone;
        }

        /// <summary>
        /// Finds only non-public methods, unlike Unity, which calls Start and Update whatever their
        /// access.
        /// </summary>
        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        // Takes effect at the end of the current frame.
        public static void LoadScene(string sceneName) { pending = sceneName; }

        // Objects made during the frame wait for the next one.
        public static void RunFrame()
        {
            List<MonoBehaviour> behaviours = objects.Where(obj => obj.activeSelf).SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => objects.Contains(b.gameObject)))
                behaviour.Send("Update");
            if (pending == null) return;
            objects.Clear();
            scenes[pending]();
            pending = null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) { listeners += call; }
            public void Invoke() { listeners?.Invoke(); }
        }
    }
}
