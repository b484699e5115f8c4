// The panels' links to UIMgr and to the resource bar, in a file of their own so that the panels build while UIMgr waits for the panel classes it registers.
public abstract partial class APanelBase
{
    public AccountBaseGroup accountGroup;

    partial void InitAccounts()
    {
        accountGroup = new AccountBaseGroup();
    }

    partial void LeaveOpenList()
    {
        Singleton<UIMgr>.Instance.RemoveByClose(this);
    }
}
