/*
 * Checks LocalizationHandler. Key lookup ignores case, and later-added dictionaries override
 * earlier ones. A text of the form {key} is followed to the key it names, placeholders are filled
 * from a given map, and a reference chain stops at the first repeated key.
 */
using System.Collections.Generic;
using Xunit;

public class LocalizationHandlerTests
{
    [Fact]
    public void LaterDictionaryOverridesEarlierAndReferencesAreFollowed()
    {
        var handler = new LocalizationHandler();
        handler.AddLanguageTexts("ui", new Dictionary<string, string> { { "OK", "Accept" }, { "Back", "Return" } });
        handler.AddLanguageTexts("menu", new Dictionary<string, string> { { "ok", "Fine" }, { "a", "{B}" }, { "b", "{back}" }, { "broken", "{zz}" } });

        // ok is in both dictionaries and menu was added last, so its Fine wins over ui's Accept,
        // though the keys differ in case.
        Assert.Equal("Fine", handler.Get("Ok"));
        // A follows {B} to b, whose {back} leads to ui's back, giving Return. GetReferencedKey
        // names the last key reached, in lower case, and GetDictionaryOfKey names the dictionary
        // that held its text.
        Assert.Equal("Return", handler.Get("A"));
        Assert.Equal("back", handler.GetReferencedKey("a"));
        Assert.Equal("ui", handler.GetDictionaryOfKey("a"));
        // A reference to an unknown key comes back as written, while a missing key gives an empty
        // string.
        Assert.Equal("{zz}", handler.Get("broken"));
        Assert.Equal(string.Empty, handler.Get("missing"));

        handler.RemoveLanguageTexts("menu");
        // Removing menu uncovers ui's Accept and drops a, which only menu held.
        Assert.Equal("Accept", handler.Get("ok"));
        Assert.Equal(string.Empty, handler.Get("a"));
    }

    [Fact]
    public void GetFillsPlaceholders()
    {
        var handler = new LocalizationHandler();
        handler.AddLanguageTexts("t", new Dictionary<string, string> { { "hi", "Hi {Name}, you are {age}" }, { "tail", "{n}!" } });

        // Placeholder names also ignore case: {Name} takes the value under name.
        Assert.Equal("Hi Ana, you are 30", handler.Get("hi", new Dictionary<string, string> { { "name", "Ana" }, { "age", "30" } }));
        Assert.Equal("7!", handler.Get("tail", new Dictionary<string, string> { { "n", "7" } }));
    }

    [Fact]
    public void RemoveAllLanguageTextsForgetsEveryKeyAndDictionaryName()
    {
        var handler = new LocalizationHandler();
        handler.AddLanguageTexts("ui", new Dictionary<string, string> { { "ok", "Accept" } });
        handler.AddLanguageTexts("menu", new Dictionary<string, string> { { "ok", "Fine" }, { "back", "Return" } });

        handler.RemoveAllLanguageTexts();
        Assert.Equal(string.Empty, handler.Get("ok"));
        Assert.Equal(string.Empty, handler.Get("back"));
        Assert.Empty(handler.GetDictionaryOfKeys());

        // No name is left behind: the order of adding alone decides precedence again.
        handler.AddLanguageTexts("menu", new Dictionary<string, string> { { "ok", "Fine" } });
        handler.AddLanguageTexts("ui", new Dictionary<string, string> { { "ok", "Accept" } });
        // ui was added after menu this time, so its Accept wins.
        Assert.Equal("Accept", handler.Get("ok"));
    }

    [Fact]
    public void ReferenceCyclesStopWhereAKeyRepeats()
    {
        var handler = new LocalizationHandler();
        handler.AddLanguageTexts("t", new Dictionary<string, string> { { "self", "{Self}" }, { "a", "{b}" }, { "b", "{a}" }, { "c", "{a}" } });

        // self names itself, so the chain stops at once and its raw text is returned.
        Assert.Equal("{Self}", handler.Get("self"));
        // a leads to b, whose {a} would repeat a, so the result is b's raw text with b as the
        // referenced key. c passes through a and ends at b the same way, while b ends at a.
        Assert.Equal(("{a}", "b"), (handler.Get("a"), handler.GetReferencedKey("a")));
        Assert.Equal(("{b}", "a"), (handler.Get("b"), handler.GetReferencedKey("b")));
        Assert.Equal(("{a}", "b"), (handler.Get("c"), handler.GetReferencedKey("c")));
    }
}
