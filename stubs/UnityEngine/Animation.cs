// Stand-in for UnityEngine's animation types: nothing moves; Animation and Animator keep what the code plays and sets.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationState
    {
        public string name { get; internal set; }

        public float time { get; set; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public bool isPlaying { get; private set; }

        public string playingClip { get; private set; }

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
            playingClip = animation;
            isPlaying = true;
            return true;
        }

        public void Sample()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return states.Values.GetEnumerator();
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

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public RuntimeAnimatorController runtimeAnimatorController { get; } = new RuntimeAnimatorController();

        public void SetInteger(string name, int value)
        {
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
