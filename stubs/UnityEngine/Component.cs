// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour: lookups through the GameObject, enabled, coroutines, Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        internal virtual bool enabledSelf
        {
            get { return true; }
        }

        /// <summary>
        /// In Unity this is public and only on Behaviour; here it is internal and on every
        /// component.
        /// </summary>
        internal bool isActiveAndEnabled
        {
            get { return enabledSelf && gameObject.activeInHierarchy; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            gameObject.SendMessage(methodName, options);
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled)
                {
                    return;
                }
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy)
                {
                    PlayerLoop.Send(this, value ? "OnEnable" : "OnDisable", null);
                }
            }
        }

        internal override bool enabledSelf
        {
            get { return isEnabled; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)GetType().GetMethod(methodName, PlayerLoop.Flags, null, Type.EmptyTypes, null).Invoke(this, null), methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            PlayerLoop.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            PlayerLoop.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName && c.Stop());
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.coroutines.RemoveAll(c => c.owner == this && c.Stop());
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, methodName = methodName, time = Time.time + time });
        }

        public void CancelInvoke()
        {
            PlayerLoop.invokes.RemoveAll(i => i.owner == this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
