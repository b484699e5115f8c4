/*
 * Shows warning and error text as an on-screen alert, through a singleton whose wake-up caches the
 * "Alert" object and its label in static fields that the static calls then use. Each alert slides
 * in, then fades; OnAwake must run before any alert call.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class DebugManager : MonoSingleton<DebugManager>
{
	public enum DEBUG_TYPE
	{
		LOG,
		SUCCESS,
		WARNING,
		ERROR
	}
	public static UILabel   uiConsole;			//Console Label

	public static GameObject alert;
	public static UILabel    alertLabel;

	public          bool NotificationWarning;

	public DebugManager()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		alert = GameObject.Find("Alert");
		// Starts the fade only after the slide-in finishes.
		alert.GetComponent<TweenPosition>().AddOnFinished(delegate {
            alert.GetComponent<TweenAlpha>().enabled = true;
	    });
		alertLabel = alert.transform.Find("AlertLabel").GetComponent<UILabel>();
	}

	public static void Log(string log, DEBUG_TYPE type = DEBUG_TYPE.LOG)
	{
		Color color = Color.white;
		switch(type)
		{
			// LOG and SUCCESS messages show nothing.
			case DEBUG_TYPE.LOG:
				break;
			case DEBUG_TYPE.SUCCESS:
				break;
			case DEBUG_TYPE.WARNING:
				AlertMsg(log);
				break;
			case DEBUG_TYPE.ERROR:
				AlertMsg(log);
				break;
		}
	}
    
    public static void AlertMsg(string msg, bool sound = true)
    {
        if (sound)
        {
            Notification.Push<string>(NotificationType.Sounds, 3, "clickFail");
        }
        alertLabel.text = StrUtil.GetText(msg);
        alertLabel.MakePixelPerfect();
        // Resetting and disabling the fade before replaying the slide makes a repeated alert start
        // visible again, and the fade waits for the next slide to finish.
        alert.GetComponent<TweenAlpha>().ResetToBeginning();
        alert.GetComponent<TweenAlpha>().enabled = false;
        alert.GetComponent<TweenPosition>().ResetToBeginning();
        alert.GetComponent<TweenPosition>().PlayForward();
    }
}
