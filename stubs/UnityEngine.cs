// A plain stand-in for the Unity engine, which is the host and is not rebuilt here: only the
// members that the scripts in src/ call. The start (example/) and the tests play the engine's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unity also gives false for a destroyed object; this stub checks only for null.
        /// </summary>
        public static implicit operator bool(Object o) { return o != null; }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        // The object's own components, then those of its child tree.
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            // Unity leaves inactive children out of this call by default; this stub includes every
            // child whatever its active flag.
            var found = gameObject.components.OfType<T>().ToList();
            foreach (Transform child in transform.children) found.AddRange(child.GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class GameObject : Object
    {
        public bool active = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        // Runs the new component's Awake, as the engine does.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Awake runs even when the object is inactive, unlike Unity, which waits until the
            // object is activated.
            Call(component, "Awake", null);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component component in components.ToArray()) received |= Call(component, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver) throw new MissingMethodException(name, methodName);
        }

        static bool Call(Component component, string methodName, object value)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) { return children[index]; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public static class Screen
    {
        public static int height;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
    }

    public class Collider : Component { }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads <dataPath>/Resources/<path>.txt; null when there is none.
        public static Object Load(string path)
        {
            string file = Application.dataPath + "/Resources/" + path + ".txt";
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
        }
    }

    public static class Application
    {
        public static string dataPath = ".";
        public static string persistentDataPath = ".";
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
