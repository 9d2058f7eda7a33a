// Stand-in for the Unity engine: only what src/, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class Object
    {
        private bool destroyed;

        public static void Destroy(Object obj)
        {
            // Marks the object destroyed at once; Unity delays the actual destruction until after
            // the current Update loop.
            obj.destroyed = true;
            (obj as Component)?.Send("OnDestroy");
            (obj as GameObject)?.components.ForEach(Destroy);
        }

        // As in the engine, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly List<GameObject> children = new List<GameObject>();
        private bool active = true;

        public void SetActive(bool value) => active = value;

        public void SetParent(GameObject parent) => parent.children.Add(this);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            component.Send("Awake");
            return component;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) => active || includeInactive
            ? components.OfType<T>().Concat(children.SelectMany(child => child.GetComponentsInChildren<T>(includeInactive))).ToArray()
            : new T[0];

        // The stand-in's own game loop, for one frame.
        public void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>(false))
                behaviour.Send("Update");
        }
    }

    public class Component : Object
    {
        internal GameObject gameObject;

        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);

        // The engine finds its messages by name, though they are private.
        internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class MonoBehaviour : Component
    {
    }

    public class Renderer : Component
    {
        private Material[] slots = new Material[0];

        // As in the engine, the getter hands back a copy.
        public Material[] sharedMaterials
        {
            get => (Material[])slots.Clone();
            set => slots = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The size is ignored here; Unity allocates a texture of that width and height.
        /// </summary>
        public Texture2D(int width, int height)
        {
        }
    }

    public class Material : Object
    {
        private readonly Hashtable textures = new Hashtable();
        private readonly Hashtable offsets = new Hashtable();

        public Material()
        {
        }

        public Material(Material source)
        {
            textures = (Hashtable)source.textures.Clone();
            offsets = (Hashtable)source.offsets.Clone();
        }

        public Texture GetTexture(int id) => (Texture)textures[id];
        public void SetTexture(string name, Texture texture) => textures[Shader.PropertyToID(name)] = texture;
        public Vector2 GetTextureOffset(int id) => (Vector2)(offsets[id] ?? new Vector2());
        public void SetTextureOffset(int id, Vector2 offset) => offsets[id] = offset;
    }

    public static class Shader
    {
        private static readonly Hashtable ids = new Hashtable();

        // Zero names no property.
        public static int PropertyToID(string name) => (int)(ids[name] ?? (ids[name] = ids.Count + 1));
    }

    public struct Vector2
    {
        public float x, y;
    }

    public static class Mathf
    {
        /// <summary>
        /// Unity also clamps this result to between zero and length, which this stub does not.
        /// </summary>
        public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to the console; Unity sends the warning to its own log instead.
        /// </summary>
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public class DisallowMultipleComponent : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}
