/// <summary>
/// None is -1 and numbering restarts at 1, leaving 0 unnamed.
/// </summary>
public enum UFPageType
{
    None = -1, 
	UnionLogPage=1,
	UnionListPage,
	UnionBoxPage,
	FriendListPage,
	FriendReqPage,
	FriendAddPage,
}
