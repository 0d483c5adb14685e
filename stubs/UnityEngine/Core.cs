// Stand-in for Unity's object model (Object, GameObject, Component, Transform, MonoBehaviour):
// only the members the game's scripts call, run by the rules that Host.cs drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Dead => destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && Dead;

        public override int GetHashCode() => base.GetHashCode();

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            GameObject clone = Host.CloneTree(source, position);
            if (original is GameObject) return clone as T;
            return clone.GetComponent(original.GetType()) as T;
        }

        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Destroying a component here dooms its whole GameObject, whereas Unity's Destroy on a
            // component removes only that component.
            if (go != null) Host.doomed.Add(go);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.keep = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        internal bool activeSelf = true;
        internal bool prefab;
        internal bool keep;
        /// <summary>
        /// The transform is a public field that anyone can overwrite, unlike Unity's read-only
        /// GameObject.transform property.
        /// </summary>
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.Register(this);
        }

        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.objects)
                if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy && !prefab && !Host.building) Host.Activate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform t)
            {
                components[0] = t;
                transform = t;
            }
            else components.Add(component);
            return component;
        }

        public GameObject AddChild(string childName)
        {
            GameObject child = new GameObject(childName) { parent = this };
            children.Add(child);
            return child;
        }

        public IReadOnlyList<Component> Components => components;
    }

    public class Component : Object
    {
        /// <summary>
        /// A public field that can be set from outside, unlike Unity's read-only
        /// Component.gameObject property.
        /// </summary>
        public GameObject gameObject;

        internal override bool Dead => destroyed || gameObject is null || gameObject.destroyed;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal virtual Component CopyFor(GameObject owner)
        {
            Component copy = (Component)ShallowCopy();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Host.Schedule(this, methodName, null, time);

        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method?.Invoke(this, null) is IEnumerator routine) Host.Resume(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
