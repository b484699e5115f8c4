/*
 * Unit tests for three helpers: StringUtils parsing, the BadWordFitler instance, and SortUtility's
 * name comparison.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UtilityTests
{
    [Fact]
    public void StringUtilsReadsPairsAndSkipsMalformedParts()
    {
        Assert.Equal(new List<int> { 2, 3 }, StringUtils.StringToList("2_3", 2, '_'));
        // The number of parts must equal the requested count and every part must be an integer, or
        // the whole list comes back empty.
        Assert.Empty(StringUtils.StringToList("2_3_4", 2, '_'));
        Assert.Empty(StringUtils.StringToList("2_x", 2, '_'));

        // Groups are split on | and parts on _; the lone 5 is dropped, and the repeated key 1
        // keeps its first value 2, not 9.
        Dictionary<int, int> dic = StringUtils.StringDicNN("1_2|5|3_4|1_9");
        Assert.Equal(2, dic.Count);
        Assert.Equal(2, dic[1]);
        Assert.Equal(4, dic[3]);
    }

    [Fact]
    public void BadWordFilterFindsAndMasksWordsAndSymbols()
    {
        BadWordFitler filter = BadWordFitler.Inst;
        // Inst returns a shared instance, so Clear runs first to drop keywords left over from
        // other tests.
        filter.Clear();
        filter.LaunchBadWord(new List<string> { "zombie", "ca*t" });

        Assert.False(filter.Match("kitty"));
        Assert.True(filter.Match("bigzombie"));
        Assert.True(filter.Match("kit ty"));
        Assert.Equal("x*x*****", filter.ReplaceBadWord("xzombiex", '*'));

        // a keyword that is no pattern leaves its group out, and the filter goes on
        filter.Clear();
        // An unbalanced parenthesis is not a valid regular expression; loading it must not throw,
        // and nothing matches afterwards.
        filter.LaunchBadWord(new List<string> { "(zombie" });
        Assert.False(filter.Match("kitty"));
        Assert.Equal("kitty", filter.ReplaceBadWord("kitty", '*'));
    }

    [Fact]
    public void SortByNameUpOrdersNumbersAfterOtherNames()
    {
        List<Transform> list = new List<Transform>
        {
            new GameObject("10").transform,
            new GameObject("2").transform,
            new GameObject("title").transform,
        };
        list.Sort(SortUtility.SortByNameUp);
        // Non-numeric names come first, and numeric names sort by value, so 2 comes before 10 even
        // though "10" sorts before "2" as text.
        Assert.Equal(new[] { "title", "2", "10" }, list.ConvertAll(t => t.name));
    }
}
