/*
 * Builds, once at construction, a lookup from skin ID to every skin record whose isShow is 1, and
 * filters that lookup for the skins of rarity 1.
 */
using System.Collections.Generic;
using System.Linq;

public class ShopSkinDataMgr : Singleton<ShopSkinDataMgr> {

    public Dictionary<int, TSkin> _skinDict = new Dictionary<int, TSkin>();

    public ShopSkinDataMgr(){
        initAllElementSkin();
    }

    /// <summary>
    /// 初始化所有元素皮肤数据
    /// </summary>
    public void initAllElementSkin(){
        TSkin[] _temp = Singleton<TSkinManager>.Instance.GetAllItem();
        for (int i = 0; i < _temp.Length; ++i) {
            // Dictionary.Add throws if two shown records share the same ID.
            if(_temp[i].isShow == 1)
                _skinDict.Add(_temp[i].ID, _temp[i]);
        }
    }

    public List<TSkin> getAllDefaultSkin() {
        return _skinDict.Where(
            item => item.Value.rarity == 1 && item.Value.isShow == 1 
        ).Select( item => item.Value).ToList();
    }

}
