// Stand-in for Unity's GameObject: name, layer, tag, active state and the components it holds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keptOnLoad;
        internal bool isAsset;

        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool isStatic { get; set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObjectValue = this });
            Engine.AddRoot(this);
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            this.isAsset = isAsset;
            components.Add(new Transform { gameObjectValue = this });
            if (!isAsset) Engine.AddRoot(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset || !activeSelfValue) return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            if (!value && was) Engine.Deactivate(this);
            activeSelfValue = value;
            if (value && activeInHierarchy) Engine.Activate(this);
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && c.IsAlive()) return c;
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t && c.IsAlive()) found.Add(t);
            return found.ToArray();
        }

        /// <summary>Calls the method of that name taking one argument (or none) on each script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // When no script has the method, nothing happens; Unity's SendMessage by default logs
            // an error that the message has no receiver.
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour m) || !m.IsAlive()) continue;
                for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    System.Reflection.MethodInfo method = t.GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                    if (method == null) continue;
                    method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
                    break;
                }
            }
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] all = GetComponentsInChildren<T>();
            foreach (T c in all)
                if (c.gameObject.activeInHierarchy) return c;
            return null;
        }

        /// <summary>
        /// Gathers components on inactive objects too, where Unity's overload without
        /// includeInactive leaves out components on inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            foreach (Component c in go.components)
                if (c is T t && c.IsAlive()) found.Add(t);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, found);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.requiredComponent) == null) AddComponent(r.requiredComponent);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObjectValue = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Activate(c);
            return c;
        }

        public void BroadcastMessage(string methodName)
        {
            foreach (MonoBehaviour m in GetComponentsInChildren<MonoBehaviour>())
                if (m.gameObject.activeInHierarchy) Engine.Send(m, methodName);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.FindWithTag(tag).ToArray();
        }

        internal override bool IsAlive() { return !destroyed; }
    }
}
