// Stand-in for Unity's player loop: the scene's roots, message calls by name, and the frame step (Start, Update, coroutines, Invoke,
// animation events, LateUpdate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), List<MethodInfo>> methods = new Dictionary<(Type, string), List<MethodInfo>>();

        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal float time;
        }

        // The scene's root objects, in order (the Player looks through them for an object by name)
        public static GameObject[] SceneRoots()
        {
            return roots.ToArray();
        }

        internal static void AddRoot(GameObject go)
        {
            go.sceneRoot = true;
            roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            go.sceneRoot = false;
            roots.Remove(go);
        }

        static List<MethodInfo> Methods(Type type, string name)
        {
            List<MethodInfo> list;
            if (!methods.TryGetValue((type, name), out list))
            {
                list = new List<MethodInfo>();
                for (Type t = type; t != typeof(Component); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
                    {
                        int n = m.GetParameters().Length;
                        if (m.Name == name && n <= 1 && !m.IsGenericMethodDefinition && !list.Exists(x => x.GetParameters().Length == n))
                        {
                            list.Add(m);
                        }
                    }
                }
                methods[(type, name)] = list;
            }
            return list;
        }

        internal static bool Send(Component c, string name, object arg)
        {
            if (c.destroyed)
            {
                return false;
            }
            MethodInfo method = null;
            foreach (MethodInfo m in Methods(c.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    method = method ?? m;
                }
                else if (arg != null && ps[0].ParameterType.IsInstanceOfType(arg))
                {
                    method = m;
                    break;
                }
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                object result = method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new object[] { arg }, null);
                if (result is IEnumerator && c is MonoBehaviour)
                {
                    ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        public static void Step(float seconds)
        {
            do
            {
                // A long step is cut into frames of at most 0.1 s; for example, Step(0.25f) runs
                // frames of 0.1, 0.1 and 0.05.
                float dt = Math.Min(seconds, 0.1f);
                Frame(dt);
                seconds -= dt;
            }
            while (seconds > 0.0001f);
        }

        static void Frame(float dt)
        {
            HttpResult.Settle();
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.realtimeSinceStartup += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            List<Component> live = new List<Component>();
            foreach (GameObject root in roots.ToArray())
            {
                Collect(root, live);
            }
            foreach (Component c in live)
            {
                if (!c.started && c.isActiveAndEnabled && !c.destroyed)
                {
                    c.started = true;
                    Send(c, "Start", null);
                }
            }
            // FixedUpdate runs exactly once per frame, at that frame's variable step, unlike
            // Unity, which runs it on a fixed timestep zero or more times per frame.
            Run(live, "FixedUpdate");
            Run(live, "Update");
            RunCoroutines(false);
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.time <= Time.time && invokes.Remove(i))
                {
                    Send(i.owner, i.methodName, null);
                }
            }
            foreach (Component c in live)
            {
                if (c is ClipEvent && c.started && c.isActiveAndEnabled)
                {
                    ((ClipEvent)c).Advance();
                }
            }
            Run(live, "LateUpdate");
            RunCoroutines(true);
            foreach (KeyValuePair<Object, float> pending in destroys.ToArray())
            {
                if (pending.Value <= Time.time)
                {
                    destroys.Remove(pending);
                    DestroyNow(pending.Key);
                }
            }
            Input.EndFrame();
        }

        static void Collect(GameObject go, List<Component> live)
        {
            if (go.activeSelf)
            {
                live.AddRange(go.components);
                foreach (Transform child in go.transform.children)
                {
                    Collect(child.gameObject, live);
                }
            }
        }

        static void Run(List<Component> live, string message)
        {
            foreach (Component c in live)
            {
                if (c.started && c.isActiveAndEnabled)
                {
                    Send(c, message, null);
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == null)
                {
                    c.done = true;
                }
                else if (c.Ready(endOfFrame))
                {
                    c.Advance();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, time));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                bool wasActive = go.activeInHierarchy;
                go.activeSelf = false;
                if (wasActive)
                {
                    GameObject.Activate(go, false);
                }
                Kill(go);
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                else
                {
                    RemoveRoot(go);
                }
            }
            else if (comp != null)
            {
                if (comp.awoken && comp.isActiveAndEnabled)
                {
                    Send(comp, "OnDisable", null);
                }
                if (comp is MonoBehaviour)
                {
                    ((MonoBehaviour)comp).StopAllCoroutines();
                }
                if (comp.awoken)
                {
                    Send(comp, "OnDestroy", null);
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            obj.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken)
                {
                    Send(c, "OnDestroy", null);
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray())
            {
                Kill(child.gameObject);
            }
        }

        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray())
            {
                // Objects left in the scene are only marked destroyed, and none of their
                // components get OnDisable or OnDestroy, unlike Unity, which sends these when a
                // scene is unloaded.
                MarkDestroyed(root);
            }
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            Resources.cache.Clear();
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }
    }
}
