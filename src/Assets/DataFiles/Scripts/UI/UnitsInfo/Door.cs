/*
 * Declares a door unit type that adds nothing to what it inherits from Units.
 */
using UnityEngine;

public class Door : Units
{
}
