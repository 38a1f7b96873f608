/*
 * Exercises small shared helpers: GeekLog filtering, JSONWrapper reading and writing,
 * TTLCollection, its PlayerPrefs-backed CachedTTLCollection, and ReflectiveStrings token
 * replacement. The nested Hidden, Focused and Entry types only give the logger distinct type names
 * and the JSON reader an IJSONEntity to fill.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UtilityTests : GameTest
{
    class Hidden { }
    class Focused { }

    [Fact]
    public void LoggingFiltersByFocusAndHide()
    {
        string printed = Output(() =>
        {
            // Focus limits plain logs to the focused type. Hide then drops even that type, yet
            // warnings from any type still print.
            GeekLog.Focus(typeof(Focused));
            GeekLog.Log<Focused>("kept");
            GeekLog.Log<Hidden>("dropped by focus");
            GeekLog.Hide(typeof(Focused));
            GeekLog.Log<Focused>("dropped by hide");
            GeekLog.LogWarning<Hidden>("warnings pass");
        });
        Assert.Contains("Focused: kept", printed);
        Assert.DoesNotContain("dropped", printed);
        Assert.Contains("warnings pass", printed);
    }

    class Entry : IJSONEntity
    {
        public int n;
        /// <summary>
        /// A missing n leaves -1, so an entry that was never populated would stand out in the
        /// assertions.
        /// </summary>
        public void PopulateFromJSON(JSONWrapper json) { n = json.GetInt("n", -1); }
    }

    [Fact]
    public void JsonReadsTypedValuesAndWritesThemBack()
    {
        // A string converts to JSONWrapper implicitly, and the &amp; in s must come back decoded
        // as &.
        JSONWrapper json = "{\"s\":\"a &amp; b\",\"i\":3,\"f\":2.5,\"b\":true,\"list\":[{\"n\":1},{\"n\":2}],\"obj\":{\"n\":7}}";
        Assert.Equal("a & b", json.GetString("s", null));
        Assert.Equal(3, json.GetInt("i", 0));
        Assert.Equal(2.5f, json.GetFloat("f", 0));
        Assert.True(json.GetBool("b", false));
        Assert.Equal(-4, json.GetInt("missing", -4));
        // Reading the float 2.5 as an int yields the default 0, not a truncated 2.
        Assert.Equal(0, json.GetInt("f", 0));

        List<Entry> list = new List<Entry>();
        // The list overload fills the list from the array elements, giving n values 1 and 2. The
        // array overload below is handed two entries and must end with n 2 in the second.
        Assert.True(json.Get("list", ref list));
        Assert.Equal(new[] { 1, 2 }, list.ConvertAll(e => e.n));
        Assert.Equal(7, json.Get<Entry>("obj").n);

        Entry[] filled = { new Entry(), new Entry() };
        Assert.True(json.Get("list", ref filled));
        Assert.Equal(2, filled[1].n);

        json.Put("i", 4);
        json.Put("added", "x");
        // Reparsing the written text proves that Put both replaced i and added a new key.
        JSONWrapper again = new JSONWrapper(json.ToString());
        Assert.Equal(4, again.GetInt("i", 0));
        Assert.Equal("x", again.GetString("added", null));
        Assert.False(new JSONWrapper("not json").IsValid());
    }

    [Fact]
    public void TtlCollectionDropsExpiredEntries()
    {
        TTLCollection<string> cache = new TTLCollection<string>(true);
        cache.Set("live", new TTLData<string>("a", 60));
        // A lifetime of 0 counts as already expired, so Get returns null instead of b.
        cache.Set("dead", new TTLData<string>("b", 0));
        Assert.Equal("a", cache.Get("live").data);
        Assert.Null(cache.Get("dead"));
    }

    [Fact]
    public void CachedTtlCollectionKeepsEntriesInPlayerPrefs()
    {
        // Entries are stored under the collection name, an underscore and the key, so board and
        // top give board_top.
        new CachedTTLCollection<JSONWrapper>("board").Set("top", new JSONWrapper("{\"score\":12}"), 60);
        Assert.NotEqual(string.Empty, PlayerPrefs.GetString("board_top", string.Empty));

        // A new instance with the same name reads the entry back from PlayerPrefs.
        CachedTTLCollection<JSONWrapper> fresh = new CachedTTLCollection<JSONWrapper>("board");
        Assert.Equal(12, fresh.Get("top").GetInt("score", 0));
        fresh.Remove("top");
        Assert.Equal(string.Empty, PlayerPrefs.GetString("board_top", string.Empty));

        new CachedTTLCollection<JSONWrapper>("board").Set("old", new JSONWrapper("{}"), 0);
        // Reading an expired entry returns null and also deletes its preference.
        Assert.Null(new CachedTTLCollection<JSONWrapper>("board").Get("old"));
        Assert.Equal(string.Empty, PlayerPrefs.GetString("board_old", string.Empty));

        new CachedTTLCollection<JSONWrapper>("board").Set("gone", new JSONWrapper("{}"), 60);
        new CachedTTLCollection<JSONWrapper>("board").Remove("gone");
        Assert.Null(new CachedTTLCollection<JSONWrapper>("board").Get("gone"));
    }

    [Fact]
    public void ReflectiveStringsReplaceEveryToken()
    {
        int coins = 5;
        // The lambda captures coins, so the value at lookup time (9, not 5) is used, and both
        // tokens in the text are replaced.
        ReflectiveStrings.Add("[TestCoins]", () => coins.ToString());
        coins = 9;
        Assert.Equal("You have 9 coins, 9!", ReflectiveStrings.GetValue("You have [TestCoins] coins, [TestCoins]!"));
    }
}
