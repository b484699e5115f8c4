/*
 * Skip-guide control. ShowCenter and HideCenter slide a panel with a tween and hide the panel once
 * the reverse play finishes. SkipGuide shuts the guide down through GameManager and GuideModel and
 * destroys this object when GuideModel's callback runs. In the Windows editor, pressing Return
 * also skips.
 */
using UnityEngine;

public class GuideSkip : MonoBehaviour {
    public GameObject Center;
    public TweenPosition tween;


    /// <summary>
    /// Handle of the delay timer that resets isClick, kept so that the timer can be removed.
    /// </summary>
    private int timeflag;
    /// <summary>
    /// Blocks repeated skips for 0.5 seconds after one starts.
    /// </summary>
    private bool isClick;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Return) && Application.platform == RuntimePlatform.WindowsEditor)
        {
            SkipGuide();
        }
	}

    public void ShowCenter()
    {
        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "clickBtn");
        Center.SetActive(true);
        // Removes the finish handler that HideCenter adds, so playing forward does not hide the
        // center again.
        tween.onFinished.Clear();
        tween.PlayForward();
    }

    public void HideCenter()
    {
        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "clickBtn");
        tween.PlayReverse();
        // Added on each reverse play; ShowCenter clears it before the next forward play.
        tween.onFinished.Add(new EventDelegate(this, "TweenFinished"));
    }

    public void SkipGuide()
    {
        if (isClick) return;
        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "clickBtn");
        Notification.Push(NotificationType.Sounds, SoundsEvent.StopMusic);
        GameManager.instance.guideShutDownFlag = true;
        GameManager.instance.ClearGuideEvents();
        GameManager.instance.ResetDisableBtn();
        // Cancels any earlier delay before scheduling a new one.
        TimeUtil.removeTime(timeflag);
        // Resets isClick after 0.5 seconds. isClick is set to true right after scheduling, so
        // clicks inside that window return early.
        timeflag = TimeUtil.addDelayTime(0.5f, () => {
            isClick = false;
            TimeUtil.removeTime(timeflag);
        });
        isClick = true;
        Singleton<GuideModel>.Instance.OverAllGuide(() =>
        {
            Destroy(gameObject);
        });
    }

    public void TweenFinished()
    {
        Center.SetActive(false);
    }
}
