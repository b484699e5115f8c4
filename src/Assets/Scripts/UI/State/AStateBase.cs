/*
 * Base class for one selectable item in a state group. It binds a click that passes the item back
 * through CallBack, and while the item is selected it turns off its BoxCollider so it cannot be
 * clicked again. Refresh stores the given data and puts the item back into the unselected state.
 */
using UnityEngine;
using System;

public class AStateBase : AItemBase
{

    public int m_Status;
    public Action<AStateBase> CallBack;

    protected BoxCollider m_Collider;
    public object m_refreshInfo;

    public AStateBase()
    {
     
    }

    public virtual void Select() 
    {
        if (m_Collider != null) 
        {
            m_Collider.enabled = false;
        } 
    }

    public virtual void NoSelect()
    {
        if (m_Collider != null)
        {
            m_Collider.enabled = true;
        } 
    }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        m_Collider = obj.GetComponent<BoxCollider>();
        // When the object has no BoxCollider, the method returns before the click handler is
        // bound, so that item can never report a click.
        if (m_Collider == null)
        {
            Debug.Log("collider is null");
            return;
        }
        UIUtility.BindClickEvent(this.m_gameobj,OnClick); // 注册 点击事件
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (CallBack != null) 
        {
            CallBack(this);
        }
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        m_refreshInfo = data;
        NoSelect();
    }
	
}
