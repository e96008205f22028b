// Stand-in for the Unity engine: objects, components, the transform hierarchy and finding them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        /// <summary>
        /// Clones the original's object with all its components and children; for a component,
        /// returns the clone's matching one.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var clone = source.Clone(parent);
            clone.name += "(Clone)";
            clone.transform.position = position;
            if (original is GameObject)
            {
                return clone as T;
            }
            return clone.components[source.components.IndexOf(original as Component)] as T;
        }

        /// <summary>
        /// Only a GameObject is removed, and at once. A component passed here stays, unlike Unity,
        /// which destroys components too and finishes all destruction after the current frame's
        /// updates.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.transform.parent = null;
                gameObject.Remove();
            }
        }

        /// <summary>Components of the type on active objects.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return Components(type, GameObject.all.Where(g => g.activeInHierarchy));
        }

        internal static Object[] Components(Type type, IEnumerable<GameObject> objects)
        {
            var found = objects.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }
    }

    public static class Resources
    {
        /// <summary>Components of the type on every object, inactive ones too.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return Object.Components(type, GameObject.all);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string name;
        internal bool destroyed;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next PlayerLoop.RunFrame, unlike Unity, which calls it during
            // AddComponent on an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, as Unity would send them.
            activeSelf = value;
        }

        internal GameObject Clone(Transform parent)
        {
            var clone = new GameObject(name) { activeSelf = activeSelf };
            clone.transform.parent = parent;
            clone.transform.position = transform.position;
            foreach (var component in components.Skip(1))
            {
                // Copies are shallow: fields that point into the original hierarchy still point
                // there, unlike Unity, which points them at the matching clones.
                clone.components.Add(component.CloneFor(clone));
            }
            foreach (var child in transform.children.ToList())
            {
                child.gameObject.Clone(clone.transform);
            }
            return clone;
        }

        internal void Remove()
        {
            destroyed = true;
            all.Remove(this);
            foreach (var child in transform.children)
            {
                child.gameObject.Remove();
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

        internal virtual Component CloneFor(GameObject clone)
        {
            var component = (Component)MemberwiseClone();
            component.gameObject = clone;
            return component;
        }
    }

    /// <summary>A position in the one plane of screen and world; children move with their parent.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 localPosition;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting it keeps the world position, as Unity does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }

        /// <summary>A direct child by name, inactive ones too.</summary>
        public Transform Find(string name)
        {
            // Paths with slashes are not followed, unlike Unity's Transform.Find.
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.coroutines.Add((this, new Stack<IEnumerator>(new[] { routine })));
        }

        internal override Component CloneFor(GameObject clone)
        {
            var component = (MonoBehaviour)base.CloneFor(clone);
            component.awoken = component.started = false;
            return component;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored; Unity would add it along with the component.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }
}
