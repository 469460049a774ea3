// A plain stand-in for the Unity engine, not Unity: only the members that src/, the example and the
// tests call. What the engine or the Android side would show or do, it prints as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Material : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class GameObject : Object
    {
        // The loaded scene's objects; loading a scene empties it.
        public static List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        public string tag;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string value) => tag == value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        // Calls the method, private ones too, on each component, as the engine calls Awake, Start and Update.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        // The world position. Nothing rotates, so a direction stays as it is.
        public Vector3 position;
        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;

        public void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Transform Find(string name) => children.FirstOrDefault(child => child.gameObject.name == name);
        public Transform GetChild(int index) => children[index];
        public Vector3 TransformDirection(Vector3 direction) => direction;
    }

    public class MonoBehaviour : Component
    {
        // Runs the coroutine to its end at once: a WaitForSeconds waits no time.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    // A box of size around the object's position.
    public class Collider : Component
    {
        public Vector3 size;

        // How far along the ray it enters the box (slab test), or infinity where the ray misses it.
        internal float Enter(Ray ray)
        {
            float near = 0, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = ray.origin[axis], direction = ray.direction[axis];
                float low = transform.position[axis] - size[axis] / 2, high = transform.position[axis] + size[axis] / 2;
                if (direction == 0)
                {
                    if (origin < low || origin > high)
                        return float.PositiveInfinity;
                    continue;
                }
                float first = (low - origin) / direction, second = (high - origin) / direction;
                near = Math.Max(near, Math.Min(first, second));
                far = Math.Min(far, Math.Max(first, second));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("audio: plays " + clip.name);
        public void Stop() => Console.WriteLine("audio: stops");
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 down => new Vector3(0, -1, 0);
        internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    public struct Color
    {
        public static Color green, red;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        // The direction is normalized, as the engine does.
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction * (1 / (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z));
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // Hits the nearest active collider whose box the ray enters.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (GameObject g in GameObject.scene)
            {
                Collider collider = g.GetComponent<Collider>();
                if (collider == null || !g.activeInHierarchy)
                    continue;
                float enter = collider.Enter(ray);
                if (enter < nearest)
                {
                    nearest = enter;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class Debug
    {
        // Draws nothing: there is no screen.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum KeyCode { None, Space, Mouse0 }

    public static class Input
    {
        // The key the host holds down for one frame.
        public static KeyCode key;
        public static bool GetKeyDown(KeyCode value) => key == value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        // max is excluded, as in the engine.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class PlayerPrefs
    {
        // Kept in memory; DeleteAll is for the tests.
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static void Quit() => Console.WriteLine("app: quits");
        public static void OpenURL(string url) => Console.WriteLine("url: opens " + url);
    }

    // The Android side, the current activity with its ad service among it: a plain stand-in that
    // prints each call it is asked.
    public class AndroidJavaObject
    {
        readonly string name;

        // An object the Java side already holds, such as a class or a static field.
        protected AndroidJavaObject(string name) { this.name = name; }

        public AndroidJavaObject(string className, params object[] args) : this(className)
        {
            Print("new " + className, args);
        }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(fieldName);
        public void Call(string methodName, params object[] args) => Print(name + "." + methodName, args);

        // The calls made for a result here are the intent's, which hand back the intent.
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)this;
        }

        public override string ToString() => name;
        static void Print(string call, object[] args) => Console.WriteLine("android: " + call + "(" + string.Join(", ", args) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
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
        public Sprite sprite;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Empties the loaded scene; the host builds the next one.
        public static void LoadScene(string sceneName)
        {
            GameObject.scene.Clear();
            Console.WriteLine("scene: loads " + sceneName);
        }
    }
}
