/*
 * Replays a TweenPosition count times, waiting interval seconds between plays, then destroys its
 * GameObject.
 */
using UnityEngine;
using System.Collections;

public class SystemMessageCtrl : MonoBehaviour {
    public int count;
    public int interval;
    public TweenPosition tween;
	// Use this for initialization
	void Start () {
        tween.onFinished.Add(new EventDelegate(this,"OnFinished"));
	}
	// Update is called once per frame
	void Update () {
        if (count <= 0)
            Destroy(gameObject);
	}
    public void OnFinished()
    {
        // With count 3, three finishes bring it to 0 and Update then destroys the object; a count
        // of 0 or less destroys it on the first Update.
        count--;
        StartCoroutine(CountDown());
    }
    IEnumerator CountDown()
    {
        yield return new WaitForSeconds(interval);
        tween.ResetToBeginning();
        tween.PlayForward();
    }
}
