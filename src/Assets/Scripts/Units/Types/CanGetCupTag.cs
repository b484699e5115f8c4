/*
 * UITag that only exposes a UITable and a UILabel, with no logic of its own.
 */
using UnityEngine;

public class CanGetCupTag : UITag
{
    public UITable CanGetCupTable;
    public UILabel CanGetCupLabel;
}
