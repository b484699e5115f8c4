/*
 * Setting Value activates only the child at that index, e.g. 2 shows the third; an out-of-range
 * index hides all.
 */
using UnityEngine;

public class UIState : MonoBehaviour
{
    public int Value
    {
        set
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(i == value);
            }
        }
    }
}
