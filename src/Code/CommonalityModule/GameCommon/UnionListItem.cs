/// <summary>
/// Adds no members, so it behaves exactly like its AItemBase base.
/// </summary>
class UnionListItem : AItemBase
{ 

}
