/*
 * UITag with a gold label; OnTweenFinish destroys the whole tag object.
 */
using UnityEngine;

public class AddGoldTag : UITag {
    public UILabel AddGoldLabel;

    public void OnTweenFinish()
    {
        Destroy(gameObject);
    }
}
