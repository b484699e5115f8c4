/// <summary>
/// None is 0, so page1 through content take values 1 to 4.
/// </summary>
public enum TaskPageType
{
	None,
	page1,
	page2,
	page3,
	content
}
