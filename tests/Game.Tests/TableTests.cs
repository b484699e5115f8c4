using Xunit;

public class TableTests
{
    // A key with no row: no item, and a setting of 0 (what the callers of a level past the table get)
    [Fact]
    public void AKeyWithNoRowGivesNoItemAndNoValue()
    {
        Assert.Null(TElementManager.Instance.GetItem(999));
        Assert.Equal(0, CityInterface.GetNumberSettingValue(NumsettingType.CatHpAndLevel, 99));
    }
}
