/*
 * Hooks an Animator's clips up to C# callbacks. On Start, each clip of the object's controller
 * that has no events gets three events: one at time 0, one at the midpoint and one at the end.
 * These call StartEvent, RunningEvent and EndEvent. Each callback is cleared after it runs, so it
 * fires at most once per assignment. isPlaying stays true from the start event to the end event,
 * and EffectManager reads and resets it to decide whether to reposition the long-click effect.
 */
using UnityEngine;
using System;

public class LongClickEvent : MonoBehaviour
{
    private Animator animator;
    private RuntimeAnimatorController animaCtr;
    private AnimationClip[] clips;

    public Action StartCallBack;
    public Action RuningCallBack;
    public Action EndCallBack;
    private bool _isPlaying = false;
    public bool isPlaying {
        get {
            return _isPlaying;
        }
        set {
            _isPlaying = value;
        }
    }

    void Start()
    {
        animator = GetComponent<Animator>();
        animaCtr = animator.runtimeAnimatorController;
        clips = animaCtr.animationClips;

        for (int i = 0; i < clips.Length; i++)
        {
            // Clips are shared assets, so events added here persist on them. The empty check keeps
            // later instances from stacking a second set of events.
            if (clips[i].events.Length == 0)
            {

                AnimationEvent start = new AnimationEvent();
                AnimationEvent runing = new AnimationEvent();
                AnimationEvent end = new AnimationEvent();
                start.functionName = "StartEvent";
                runing.functionName = "RunningEvent";
                end.functionName = "EndEvent";
                start.time = 0;
                // For a 2-second clip, the events fall at 0, 1 and 2 seconds.
                runing.time = clips[i].length * 0.5f;
                end.time = clips[i].length;
                clips[i].AddEvent(start);
                clips[i].AddEvent(runing);
                clips[i].AddEvent(end);
            }
        }
        animator.Rebind();
    }

    public void StartEvent(){
        if (StartCallBack != null){
            StartCallBack();
            StartCallBack = null;
        }
        _isPlaying = true;
    }
    public void RunningEvent(){
        if (RuningCallBack != null){
            RuningCallBack();
            RuningCallBack = null;
        }
    }
    public void EndEvent(){
        if (EndCallBack != null){
            EndCallBack();
            EndCallBack = null;
        }
        _isPlaying = false;
    }

    /// <summary>
    /// Sets the events of every clip to null, which removes the events that Start added from all
    /// users of those clips.
    /// </summary>
    private void UnSubscription(){
        for (int i = 0; i < clips.Length; i++){
            clips[i].events = null;
        }
    }
}
