// Stand-in for the Highlighting System's HighlightableObject: a component whose outline is only switched on and off.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
}
