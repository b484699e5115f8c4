/*
 * UI tag type that adds no members of its own.
 */
using UnityEngine;

public class TurnTag : UITag {
    
}
