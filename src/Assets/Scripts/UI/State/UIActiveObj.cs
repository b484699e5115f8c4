/*
 * Setting value switches each direct child on or off together; the property has no getter.
 */
using UnityEngine;

public class UIActiveObj : MonoBehaviour
{
    public bool value
    {
        set
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(value);
            }
        }
    }
}
