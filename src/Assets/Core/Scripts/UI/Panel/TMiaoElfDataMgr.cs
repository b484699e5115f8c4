/*
 * Keeps one shared list of TMiaoElf entries, loaded lazily from TMiaoElfManager, and hands out
 * filtered and sorted views of it. InitList fills the list only when it is empty, and it caches
 * constant row 5. getTMiaoElfList and checkList remove entries by type in place, so the removals
 * last until the list empties or Init resets it.
 */
namespace Message
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    //星星数据管理类
    public class MiaoElfDataMgr : Singleton<MiaoElfDataMgr>
    {
        //最大蓝精灵数量
        public int MaxBlueElf = 3;

        //装星星的容器
        private List<TMiaoElf> _list;

        //常量类
        private TCommonConstantHoriz Tcch;

        //数据管理类
        public MiaoElfDataMgr()
        {
            this.Init();
        }

        private void checkList()
        {
            //如果是蓝精灵的数量超过了上限了 那么去掉蓝精灵
            InitList();
            // With WorkerNums of 3 or more, every type 6 entry is removed from the shared list.
            if (Singleton<UserModel>.Instance.WorkerNums >= 3)
            {
                _list.RemoveAll((TMiaoElf t) => t.type == 6);
            }
        }

        /// <summary>
        /// Orders by sort, lowest first: t1.sort 2 against t2.sort 5 gives -1, so t1 goes first.
        /// List.Sort is not stable, so entries with equal sort values may come back in any order.
        /// </summary>
        public int sortList(TMiaoElf t1, TMiaoElf t2)
        {
            if (t1.sort > t2.sort)
            {
                return 1;
            }
            if (t1.sort < t2.sort)
            {
                return -1;
            }
            return 0;
        }

        //获取星星列表
        public List<TMiaoElf> getTMiaoElfList()
        {
            InitList();
            if (Singleton<UserModel>.Instance.IsBuyBlueElves)
            {
                _list.RemoveAll(t => t.type == 6);
            }
            if (Singleton<RechargeModel>.Instance.isRecharge)
            {
                _list.RemoveAll((TMiaoElf t) => t.type == 0);
            }
            _list.Sort(new Comparison<TMiaoElf>(sortList));
            // The internal list itself is returned, so any change a caller makes shows up in later
            // calls.
            return _list;
        }

        public TMiaoElf getTMiaoElfByType(int type)
        {
            InitList();
            // Find returns the first match, or the type's default value when no entry matches.
            return _list.Find((t) => t.type == type);
        }

        //初始化星星
        private void InitList()
        {
            // The list is refilled only when it is empty, so entries filtered out earlier stay
            // gone until every entry is removed.
            if ((_list == null) || (_list.Count <= 0))
            {
                TMiaoElf[] allItem = TMiaoElfManager.Instance.GetAllItem();
                for (int i = 0; i < allItem.Length; i++)
                {
                    _list.Add(allItem[i]);
                }
            }
            this.initTCCH();
        }

        private void initTCCH()
        {
            if (Tcch == null)
            {
                this.Tcch = TCommonConstantHorizManager.Instance.GetItem(5);
            }
        }

        //初始化
        public void Init()
        {
            // Clearing Tcch makes the next InitList fetch constant row 5 again.
            _list = new List<TMiaoElf>();
            this.Tcch = null;
        }
    }
}
