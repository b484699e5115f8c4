// Stand-in for UnityEngine's animation types: nothing moves; Animation and Animator keep what the code plays and sets, and fire
// the one clip event a prefab gives them (clip, method, time), as the clip would once it has played that long.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationState
    {
        public string name { get; internal set; }

        public float time { get; set; }
    }

    // The clip event as the editor keeps it on the component: the method sent to the object once the clip has played that long
    public abstract class ClipEvent : Behaviour
    {
        protected string clip;
        string method;
        float time;
        float startedAt = -1f;
        int startedIn;

        // The clip starts over
        protected void Started(string name)
        {
            startedAt = name == clip && method != null ? Time.time : -1f;
            startedIn = Time.frameCount;
        }

        // The frame's animation step, after Update and the coroutines (PlayerLoop): the event once its time has passed
        internal void Advance()
        {
            if (startedAt >= 0f && startedIn != Time.frameCount && Time.time >= startedAt + time)
            {
                startedAt = -1f;
                gameObject.SendMessage(method);
            }
        }
    }

    public class Animation : ClipEvent
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        // Unity's "Play Automatically": the prefab's clip plays whenever the object becomes active
        bool playAutomatically = true;

        public bool isPlaying { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    state = new AnimationState { name = name };
                    states[name] = state;
                }
                return state;
            }
        }

        public bool Play(string animation)
        {
            this[animation].time = 0f;
            isPlaying = true;
            Started(animation);
            return true;
        }

        void OnEnable()
        {
            if (playAutomatically && clip != null)
            {
                Play(clip);
            }
        }

        public void Sample()
        {
        }
    }

    public class AnimationEvent
    {
        public string functionName { get; set; }

        public float time { get; set; }
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

        public float length { get; set; }

        public AnimationEvent[] events
        {
            get { return eventList.ToArray(); }
            set
            {
                eventList.Clear();
                if (value != null)
                {
                    eventList.AddRange(value);
                }
            }
        }

        public void AddEvent(AnimationEvent evt)
        {
            eventList.Add(evt);
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; } = new AnimationClip[0];
    }

    // An int parameter's value leads to the state of that number, whose clip plays (a prefab's clip=2 is the clip of state 2)
    public class Animator : ClipEvent
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public RuntimeAnimatorController runtimeAnimatorController { get; } = new RuntimeAnimatorController();

        // A new value leaves the state for that of the value
        public void SetInteger(string name, int value)
        {
            int old;
            if (!integers.TryGetValue(name, out old) || old != value)
            {
                Started(value.ToString());
            }
            integers[name] = value;
        }

        public void SetBool(string name, bool value)
        {
            integers[name] = value ? 1 : 0;
        }

        public void StopPlayback()
        {
        }

        public void Rebind()
        {
        }
    }
}
