/*
 * UI tag with a label whose OnTweenFinish destroys its object.
 */
using UnityEngine;

public class LifeReduceTag : UITag {
    public UILabel ReduceLifeLabel;

    public void OnTweenFinish()
    {
        Destroy(gameObject);
    }
}
