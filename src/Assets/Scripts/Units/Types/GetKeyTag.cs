/*
 * Collect tag that, when told to act, hides Pos and starts collection on the first building of
 * type 305 in the current build data. It plays the click sound, gives that StoneCreater the guide
 * callback, unlocks UI clicks in the guide model and calls OnCollectRes.
 */
using System.Collections.Generic;
using System;

public class GetKeyTag : GetResTag {
    StoneCreater st;
    /// <summary>
    /// 交互Tag-提示-可收集资源（宝石）
    /// </summary>
    public void GetStone(bool flag, Action cb = null) {
        if (flag) {
            Pos.SetActive(false);
            // cb is an Action, so this call resolves to the private GetStone(Action) overload and
            // does not re-enter this method.
            GetStone(cb);
        }
    }

    /// <summary>
    /// 收集宝石的方法
    /// </summary>
    void GetStone(Action cb = null) {
        PlayBtnClickSound();

        ElementDataInfo elementInfo = null;
        foreach (KeyValuePair<Build, UnitsData> tmpKv in DataManager.instant.currentBuildsData)
        {
            if (tmpKv.Value.type == 305)
            {
                st = (StoneCreater)tmpKv.Key;
                elementInfo = Singleton<ElementModel>.Instance.GetElementInfoById(tmpKv.Value.onlyId);
                break;
            }
        }

        st.GuideCallBack = cb;
        Singleton<GuideModel>.Instance.CanClickUI = true;
        st.OnCollectRes();
    }
}
