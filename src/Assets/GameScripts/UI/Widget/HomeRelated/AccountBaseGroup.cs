/*
 * Holds a panel's resource-bar items and drives them together, so refresh, label refresh and
 * listener setup reach every added item. While listeners are on, each Game_Account_Update event
 * refreshes all items. RemoveEventListener undoes both the item listeners and the group's own
 * event subscription.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面的资源栏
/// </summary>
public class AccountBaseGroup
{
    List<AccountItem> items = new List<AccountItem>();

    /// <summary>
    /// Picks the item subclass by type and initializes it. It then binds the child named "Account_"
    /// plus the enum name (for example "Account_Diamond") under parent.
    /// </summary>
    public static AccountItem CreateAccountItem(AccountType type, GameObject parent)
    {
        AccountItem item;
        switch (type)
        {
            case AccountType.GrowGold:
                item = new GrowGoldAccountItem();
                break;
            case AccountType.SystemGold:
                item = new SystemGoldS();
                break;
            case AccountType.Stone:
                item = new GrowStone();
                break;
            case AccountType.Diamond:
            case AccountType.Shield:
            case AccountType.Worker:
            case AccountType.GoldCard:
                item = new CanBuyAccountItem();
                break;
            default:
                item = new AccountItem();
                break;
        }
        item.Init(type);
        item.setObj(UIUtility.Control("Account_" + type, parent));
        return item;
    }

    public void AddAccounts(AccountType type, AccountItem item)
    {
        // Items are kept in the order they are added and are refreshed in that order.
        items.Add(item);
    }

    public void Refresh()
    {
        items.ForEach(item => item.Refresh());
    }

    public void RefreshLabel()
    {
        items.ForEach(item => item.RefreshLabel());
    }

    public void AddEventListener()
    {
        items.ForEach(item => item.AddEventListener());
        EventDispatcher.Instance.AddEventListener(GameEvent.Game_Account_Update, OnAccountUpdate);
    }

    public void RemoveEventListener()
    {
        items.ForEach(item => item.RemoveEventListener());
        EventDispatcher.Instance.RemoveEventListener(GameEvent.Game_Account_Update, OnAccountUpdate);
    }

    //资源或属性变化
    void OnAccountUpdate(BaseEvent e)
    {
        Refresh();
    }
}
