// Stand-in for the Unity engine: objects, components, resources, saves, input and quitting,
// with only what the scripts in src/ and the start in example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies the object with its children and components; listeners on the copied components
        // are pointed at their clones.
        public static T Instantiate<T>(T original) where T : Object
        {
            var clones = new Dictionary<Object, Object>();
            // Unlike Unity, which copies any Object and remaps every reference inside the copied
            // hierarchy, this stub copies only GameObjects and remaps only button click listeners.
            // Other fields of the cloned components still point at the originals.
            var copy = (original as GameObject).Clone(clones);
            foreach (var button in clones.Values.OfType<Button>())
            {
                button.onClick = button.onClick.Remap(clones);
            }
            return copy as T;
        }

        /// <summary>
        /// This stub only detaches a GameObject from its parent and ignores components. Unity
        /// destroys the object, or the component, itself.
        /// </summary>
        public static void Destroy(Object obj)
        {
            (obj as GameObject)?.transform.SetParent(null);
        }
    }

    public class GameObject : Object
    {
        private List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return transform.GetComponentsInChildren<T>().FirstOrDefault();
        }

        // Sends OnEnable to the object and its active children when it becomes active in the hierarchy.
        public void SetActive(bool value)
        {
            // Deactivating an object sends no OnDisable in this stub, unlike Unity, which sends
            // it.
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                BroadcastMessage("OnEnable");
            }
        }

        // Calls the method, private ones too, on every MonoBehaviour that is active from here down
        // when the call starts.
        public void BroadcastMessage(string methodName)
        {
            foreach (var behaviour in transform.GetComponentsInChildren<MonoBehaviour>())
            {
                var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        internal GameObject Clone(Dictionary<Object, Object> clones)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.localScale = transform.localScale;
            foreach (var component in components)
            {
                var clone = component.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
                clones[component] = clone;
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Clone(clones).transform.SetParent(copy.transform);
            }
            return copy;
        }

        // The object, then its descendants that are active in the hierarchy, depth first.
        internal void Collect<T>(List<T> found, bool includeInactive)
        {
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform)
            {
                if (includeInactive || child.gameObject.activeInHierarchy)
                {
                    child.gameObject.Collect(found, includeInactive);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            gameObject.Collect(found, includeInactive);
            return found.ToArray();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component, IEnumerable
    {
        private List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localScale = Vector3.one;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static Vector3 one => new Vector3 { x = 1, y = 1, z = 1 };
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads the folder Resources beside the program: a text file as a TextAsset, an image as a Sprite.
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (var extension in new[] { ".csv", ".txt" })
            {
                if (File.Exists(file + extension))
                {
                    return new TextAsset { name = path, text = File.ReadAllText(file + extension) };
                }
            }
            return File.Exists(file + ".png") ? new Sprite { name = path } : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    // Kept in memory; Save writes them beside the program, where the next run reads them back.
    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        private static Dictionary<string, string> values = File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
            : new Dictionary<string, string>();

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        // The key that the host released in this frame.
        public static KeyCode keyUp;

        /// <summary>
        /// The host sets at most one released key per frame, whereas Unity reads the real keyboard.
        /// </summary>
        public static bool GetKeyUp(KeyCode key)
        {
            return key == keyUp;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            // This stub only raises quitting and keeps running, unlike Unity, where Quit ends the
            // application in a built player.
            quitting?.Invoke();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public readonly string menuItem;

        public ContextMenu(string itemName)
        {
            menuItem = itemName;
        }
    }
}
