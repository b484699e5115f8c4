/*
 * UITag that sets Pos from a "Pos" lookup on Awake; Close clears the action type and hides Pos.
 */
using UnityEngine;

public class ArrowTag : UITag {

    public int CurActionType;

    void Awake()
    {
        Pos = UIUtility.Control("Pos", gameObject);
    }
    

	public void Close()
    {
        CurActionType = 0;
        Pos.SetActive(false);
    }
}
