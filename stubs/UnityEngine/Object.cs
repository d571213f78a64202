// Stand-in for the Unity engine, which cannot run here: objects, components, the scene and its frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        // Only prefabs are instantiated: each copy is built afresh and joins the scene.
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)(original as GameObject).prefab();

        /// <summary>
        /// Unlike Unity, where Destroy also removes a component and waits for the end of the frame,
        /// this stub ignores anything but a game object and removes it at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!(obj is GameObject go) || go.destroyed) return;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else Engine.scene.Remove(go);
            foreach (var t in go.transform.Tree()) t.gameObject.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal readonly Func<GameObject> prefab;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Of the listed types only RectTransform is used, to pick the transform; Unity adds
            // every listed component.
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.scene.Add(this);
        }

        // A loaded prefab: not in the scene.
        internal GameObject(string name, Func<GameObject> prefab)
        {
            this.name = name;
            this.prefab = prefab;
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var component in components.ToArray())
            {
                // A component without the method is skipped silently; Unity's default SendMessage
                // logs an error when no component has it.
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public void BroadcastMessage(string methodName, object value = null)
        {
            foreach (var t in transform.Tree().ToArray()) t.gameObject.SendMessage(methodName, value);
        }

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(go => go.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(go => go.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void BroadcastMessage(string methodName, object value = null) => gameObject.BroadcastMessage(methodName, value);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Keeps localPosition as it was; Unity's SetParent keeps the world position by default and
        /// changes the local one.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            else Engine.scene.Remove(gameObject);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            else Engine.scene.Add(gameObject);
        }

        internal IEnumerable<Transform> Tree() => children.SelectMany(child => child.Tree()).Prepend(this);
    }

    public class RectTransform : Transform { }

    // The engine's loop: one call of Frame is one frame.
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        public const float step = 0.02f;
        static readonly Vector2 gravity = new Vector2(0, -9.81f);

        public static IEnumerable<GameObject> Active() =>
            scene.ToArray().SelectMany(root => root.transform.Tree()).Select(t => t.gameObject).Where(go => go.activeInHierarchy);

        public static void Frame()
        {
            var components = Active().SelectMany(go => go.components).ToArray();
            foreach (var behaviour in components.OfType<MonoBehaviour>())
            {
                if (behaviour.started || !behaviour.gameObject.activeInHierarchy) continue;
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var body in components.OfType<Rigidbody2D>())
            {
                if (!body.gameObject.activeInHierarchy) continue;
                body.velocity += gravity * body.gravityScale * step;
                body.transform.localPosition += (Vector3)(body.velocity * step);
            }
            foreach (var behaviour in components.OfType<MonoBehaviour>())
                if (behaviour.started && behaviour.gameObject.activeInHierarchy) Call(behaviour, "Update");
        }

        static void Call(MonoBehaviour behaviour, string methodName) =>
            behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);
    }
}
