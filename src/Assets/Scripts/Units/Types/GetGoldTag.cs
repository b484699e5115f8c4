/*
 * Collect tag that, when told to act, hides its Pos marker and starts collection on the gold
 * producer building. It plays the click sound and takes the first entry of type 304 it meets while
 * enumerating the current build data. It gives that building the guide callback and lets the guide
 * model accept UI clicks, then calls OnCollectRes.
 */
using System.Collections.Generic;
using System;

public class GetGoldTag : GetResTag {
    GoldCreater gc;
    /// <summary>
    /// 交互Tag-提示-可收集资源（金币）
    /// </summary>
    public void GetGold(bool flag, Action cb = null) {
        if (flag) {
            Pos.SetActive(false);
            getGold(cb);
        }
    }

    /// <summary>
    /// 收集金币的方法
    /// </summary>
    void getGold(Action cb = null) {
            PlayBtnClickSound();

            ElementDataInfo elementInfo = null;
            foreach (KeyValuePair<Build, UnitsData> tmpKv in DataManager.instant.currentBuildsData)
            {
                if (tmpKv.Value.type == 304)
                {
                    // The cast throws if the Build stored for type 304 is not a GoldCreater.
                    gc = (GoldCreater)tmpKv.Key;
                    elementInfo = Singleton<ElementModel>.Instance.GetElementInfoById(tmpKv.Value.onlyId);
                    break;
                }
            }

            gc.GuideCallBack = cb;
            Singleton<GuideModel>.Instance.CanClickUI = true;
            gc.OnCollectRes();
    }
}
