// Stand-in for Unity's scene objects: a plain list of live GameObjects and their components, with
// Awake, OnDestroy, Update and OnGUI sent by name as the engine sends them. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<KeyValuePair<Object, double>> Doomed = new List<KeyValuePair<Object, double>>();
        internal static double Now;

        public string name { get; set; }

        public static Object FindObjectOfType(Type type)
        {
            return GameObject.Live.SelectMany(o => o.Components).FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// Destroys immediately, including children and OnDestroy, whereas Unity defers destruction
        /// to the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var component = obj as Component;
            if (component != null && component.gameObject.Components.Remove(component))
            {
                SendMessage(component, "OnDestroy");
            }
            var gameObject = obj as GameObject;
            if (gameObject != null && GameObject.Live.Remove(gameObject))
            {
                foreach (Transform child in gameObject.transform.Children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                foreach (Component each in gameObject.Components.ToArray())
                {
                    Destroy(each);
                }
            }
        }

        public static void Destroy(Object obj, float t)
        {
            Doomed.Add(new KeyValuePair<Object, double>(obj, Now + t));
        }

        internal static void SendMessage(Component component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                // Exceptions thrown by Awake, Update or OnGUI propagate to the caller here. Unity
                // logs them and goes on to the next script.
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> Live = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Live.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        public Component AddComponent(string className)
        {
            return AddComponent(AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(className)).First(t => t != null));
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        private Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Components.Add(component);
            // Only Awake is sent. Unity would also send OnEnable on adding the component, and
            // Start before the first Update; this stub sends neither.
            SendMessage(component, "Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.Components.OfType<T>().FirstOrDefault();
        }

        /// <summary>The object's own, then each child's in order, depth first.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return GetComponents<T>(transform).ToArray();
        }

        private static IEnumerable<T> GetComponents<T>(Transform from) where T : Component
        {
            return from.gameObject.Components.OfType<T>().Concat(from.Children.SelectMany(GetComponents<T>));
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform _parent;

        public Vector3 position { get; set; }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.Children.Remove(this);
                _parent = value;
                if (value != null) value.Children.Add(this);
            }
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// Returns the assigned material itself. Unity's renderer.material creates a copy on first
        /// access.
        /// </summary>
        public Material material { get; set; }
    }

    public class Material : Object
    {
        /// <summary>For the host's template materials.</summary>
        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
        }

        public Texture mainTexture { get; set; }
    }

    public class Texture : Object
    {
    }

    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }

        public void Emit(int count)
        {
            // The count only grows here. In Unity, particleCount falls as particles die.
            particleCount += count;
        }
    }

    public class Camera : Component
    {
        public static Camera mainCamera
        {
            // Returns the first Camera found, whatever its tag. Unity looks for the camera tagged
            // MainCamera.
            get { return (Camera)FindObjectOfType(typeof(Camera)); }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>The stand-in's own: each clip played, for the host to read.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }
}
