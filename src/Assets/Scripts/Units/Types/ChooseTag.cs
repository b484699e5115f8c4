/*
 * UITag subclass that adds nothing and inherits all positioning and binding from UITag.
 */
using UnityEngine;

public class ChooseTag : UITag {

}
