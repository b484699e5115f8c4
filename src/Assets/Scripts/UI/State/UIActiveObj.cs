using UnityEngine;

// A two-state object: value true shows its children, false hides them.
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
