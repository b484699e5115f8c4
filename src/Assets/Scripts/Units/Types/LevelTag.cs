/*
 * UI tag holding two label references, LevelLabel and LongClick.
 */
using UnityEngine;

public class LevelTag : UITag {
    public UILabel LevelLabel;
    public UILabel LongClick;
}
