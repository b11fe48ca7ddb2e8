/*
 * Checks BetterList as a growable list: insertion, removal, Pop, searching past null entries,
 * sorting with a comparer and the buffer trimming done by ToArray.
 */
using Xunit;

public class BetterListTests
{
    [Fact]
    public void AddInsertRemoveAndPop()
    {
        var list = new BetterList<int>();
        list.Add(1);
        list.Add(3);
        // Insert at 1 gives 1,2,3. Indexes past the end (10) or below zero (-1) append, giving
        // 1,2,3,4,5.
        list.Insert(1, 2);
        list.Insert(10, 4);
        list.Insert(-1, 5);
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, list.ToArray());

        Assert.True(list.Contains(3));
        Assert.Equal(2, list.IndexOf(3));
        Assert.True(list.Remove(3));
        Assert.False(list.Remove(42));
        // RemoveAt(0) drops the 1; index 9 is out of range and changes nothing, leaving 2,4,5
        // before the Pop.
        list.RemoveAt(0);
        list.RemoveAt(9);
        Assert.Equal(5, list.Pop());
        Assert.Equal(new[] { 2, 4 }, list.ToArray());
        Assert.Equal(4, list.Pop());
        Assert.Equal(2, list.Pop());
        // Pop on an empty list returns the default 0, and ToArray on it returns null rather than
        // an empty array.
        Assert.Equal(0, list.Pop());
        Assert.Null(list.ToArray());
    }

    [Fact]
    public void ContainsAndIndexOfPassOverANullEntry()
    {
        var list = new BetterList<string>();
        list.Add(null);
        list.Add("a");
        Assert.True(list.Contains("a"));
        Assert.Equal(1, list.IndexOf("a"));
        Assert.Equal(0, list.IndexOf(null));
        Assert.False(list.Contains("b"));
    }

    [Fact]
    public void SortUsesComparerAndToArrayTrims()
    {
        var list = new BetterList<int>();
        foreach (int v in new[] { 5, 1, 4, 2, 3 }) list.Add(v);
        list.Sort((a, b) => a.CompareTo(b));
        // Five adds leave a 32-slot buffer; ToArray trims it to the count, 5.
        Assert.Equal(32, list.buffer.Length);
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, list.ToArray());
        Assert.Equal(5, list.buffer.Length);
    }
}
