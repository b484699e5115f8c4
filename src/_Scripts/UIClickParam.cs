/*
 * Attaches one integer to a UI object; -1 when unset.
 */
using UnityEngine;

public class UIClickParam : MonoBehaviour
{
    public int param = -1;
}
