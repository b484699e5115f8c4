/*
 * UITag with a stone label; OnTweenFinish destroys the whole tag object.
 */
using UnityEngine;

public class AddStoneTag : UITag {
    public UILabel AddStoneLabel;

    public void OnTweenFinish()
    {
        Destroy(gameObject);
    }
}
