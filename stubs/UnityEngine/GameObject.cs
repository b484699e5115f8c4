// Stand-in for UnityEngine's GameObject: active state, components (AddComponent runs Awake/OnEnable), lookups, SendMessage, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool sceneRoot;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            activeSelf = true;
            tag = "Untagged";
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (inScene)
            {
                PlayerLoop.AddRoot(this);
            }
        }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; }

        /// <summary>
        /// Any number is kept in this stub, unlike Unity, which only allows layers 0 to 31 and logs
        /// an error for others.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get; internal set; }

        internal bool activeInChain
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInChain); }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : sceneRoot); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            bool before = activeInHierarchy;
            activeSelf = value;
            if (activeInHierarchy != before)
            {
                Activate(this, !before);
            }
        }

        internal static void Activate(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.activeInHierarchy != on)
                {
                    return;
                }
                if (on)
                {
                    if (!c.awoken)
                    {
                        c.awoken = true;
                        PlayerLoop.Send(c, "Awake", null);
                    }
                    if (c.isActiveAndEnabled)
                    {
                        PlayerLoop.Send(c, "OnEnable", null);
                    }
                }
                else
                {
                    if (c.awoken && c.enabledSelf)
                    {
                        PlayerLoop.Send(c, "OnDisable", null);
                    }
                    if (c is MonoBehaviour)
                    {
                        ((MonoBehaviour)c).StopAllCoroutines();
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && child.parent == go.transform)
                {
                    Activate(child.gameObject, on);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
            {
                c.awoken = true;
                PlayerLoop.Send(c, "Awake", null);
                if (c.isActiveAndEnabled)
                {
                    PlayerLoop.Send(c, "OnEnable", null);
                }
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            if (includeInactive || activeInChain)
            {
                Collect(this, includeInactive, list);
            }
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children)
            {
                if (includeInactive || child.gameObject.activeSelf)
                {
                    Collect(child.gameObject, includeInactive, list);
                }
            }
        }

        public T GetComponentInParent<T>()
        {
            // Every ancestor is searched whether it is active or not in this stub, while Unity's
            // GetComponentInParent without includeInactive skips components on inactive objects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    received |= PlayerLoop.Send(c, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject root in PlayerLoop.roots.ToArray())
            {
                if (root.activeInHierarchy)
                {
                    GameObject found = FindActive(root, name);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        static GameObject FindActive(GameObject go, string name)
        {
            if (go.name == name)
            {
                return go;
            }
            // A name that starts with '/' never matches in this stub, whereas Unity reads it as a
            // path that begins at a root object.
            int slash = name.IndexOf('/');
            if (slash > 0 && go.name == name.Substring(0, slash))
            {
                Transform t = go.transform.Find(name.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
            foreach (Transform child in go.transform.children)
            {
                GameObject found = child.gameObject.activeSelf ? FindActive(child.gameObject, name) : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
