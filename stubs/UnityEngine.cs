// Stand-in for the Unity engine (UnityEngine, UnityEngine.Rendering), which is not served here.
// Only the members that the plugin and the example's host part call: objects, a GameObject's
// transform hierarchy and components, asset bundles in a plain text format, materials and shaders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// The engine calls the message methods (Awake, Start) whatever their access, so they are
        /// looked up as private as well as public.
        /// </summary>
        internal static void SendMessage(object target, string methodName)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, null);
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// There is no frame loop here, so a MonoBehaviour gets its Awake and then its Start at once.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                SendMessage(component, "Awake");
                SendMessage(component, "Start");
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Hierarchy order: this object's own components first, then each child's, depth first.
        /// Nothing here is ever inactive, so includeInactive changes nothing.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> found = new List<T>(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Renderer : Component
    {
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Like the engine, runs the new object's Awake before handing it back.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T), true);
            SendMessage(instance, "Awake");
            return instance;
        }
    }

    /// <summary>
    /// A bundle file here is plain text, one asset name a line. An asset is made on its first load,
    /// named after its file as the engine names assets, and the same object is given on every later
    /// load of that name.
    /// </summary>
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static AssetBundle LoadFromStream(Stream stream)
        {
            AssetBundle bundle = new AssetBundle();
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length > 0)
                    {
                        bundle.assets[line] = null;
                    }
                }
            }
            return bundle;
        }

        /// <summary>
        /// Null for a name that is not in the bundle, or for an asset of another type.
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            Object asset;
            if (!assets.TryGetValue(name, out asset))
            {
                return null;
            }
            if (asset == null)
            {
                asset = (Object)Activator.CreateInstance(typeof(T));
                string fileName = name.Substring(name.LastIndexOfAny(new[] { '/', '\\' }) + 1);
                int extension = fileName.LastIndexOf('.');
                asset.name = extension < 0 ? fileName : fileName.Substring(0, extension);
                assets[name] = asset;
            }
            return asset as T;
        }
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// There are no shader files here, so every name has a shader: one object per name.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader shader;
            if (!shaders.TryGetValue(name, out shader))
            {
                shader = new Shader { name = name };
                shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Mesh : Object
    {
    }

    public class Sprite : Object
    {
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }
}
