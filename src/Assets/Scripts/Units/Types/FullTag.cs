/*
 * UITag that adds only a FullText label field and takes all behavior from UITag.
 */
using UnityEngine;

public class FullTag : UITag {
    public UILabel FullText;
}
