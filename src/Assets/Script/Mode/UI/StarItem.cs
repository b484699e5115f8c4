/*
 * Shows a star rating by switching on the first curStar child objects through their UIActiveObj
 * and switching off the rest.
 */
using UnityEngine;

public class StarItem : AItemBase
{
    int m_MaxNums;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        // The child count is read once here, so children added later are not updated by Refrush.
        m_MaxNums = Trans.childCount;
    }

    public void Refrush(int curStar)
    {
        UIActiveObj uao = null;
        for (int i = 0; i < m_MaxNums; i++)
        {
            uao = Trans.GetChild(i).GetComponent<UIActiveObj>();
            if (uao != null)
            {
                // Example: with 3 children and curStar 2, children 0 and 1 get true and child 2
                // gets false; children without UIActiveObj are skipped.
                uao.value = i < curStar;
            }
        }
    }
}
