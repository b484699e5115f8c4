/*
 * UITag that only exposes a UITable and a UILabel, with no logic of its own.
 */
using UnityEngine;

public class CanGetGoldTag : UITag {
    public UITable CanGetGoldTable;
    public UILabel CanGetGoldLabel;
}
