/*
 * UI tag that holds one extra label reference, StateLabel.
 */
using UnityEngine;

public class IceAttackTag : UITag {
    public UILabel StateLabel;
}
