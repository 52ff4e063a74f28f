// Plain stand-in for the Unity engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal string view;
        bool self = true;

        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool ui, bool inScene = true)
        {
            this.name = name;
            transform = ui ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (inScene) roots.Add(this);
        }

        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            if (Engine.building == 0 && was != activeInHierarchy) Engine.Propagate(this, value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (Engine.building == 0 && activeInHierarchy && c is MonoBehaviour b) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        internal Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
        }

        /// <summary>Calls the named method on every script of this object.</summary>
        public void SendMessage(string methodName)
        {
            // A script without the method gets no error here, because Send just returns. Unity's
            // default SendMessage logs an error when nothing receives the message.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(b, methodName);
        }

        internal void Kill()
        {
            // The object counts as destroyed at once here. Unity's Object.Destroy takes effect
            // only after the current Update loop.
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            foreach (Transform child in transform.children) child.gameObject.Kill();
        }
    }
}
