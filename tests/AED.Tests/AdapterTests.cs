/*
 * Tests AEDWNAdapter against the loaded dictionary, covering tiered search suggestions, the order
 * and content of lookup events, related-word rows and random words. Suggestion queries share one
 * adapter that is loaded once. LookUp builds a fresh adapter for each call, so handlers attached
 * for one word are never present during another lookup.
 */
using System.Collections.Generic;
using System.Linq;
using AED_WN_CSharp;
using Xunit;

public class AdapterTests
{
    /// <summary>
    /// LoadData must run before any query. Loading once here lets every suggestion test reuse the
    /// same data.
    /// </summary>
    static readonly AEDWNAdapter adapter = Load();

    static AEDWNAdapter Load()
    {
        var a = new AEDWNAdapter();
        a.LoadData();
        return a;
    }

    // Subscribes as MainDictionary does, looks the word up as RenderDefinitionList does and
    // returns the events in the order they came.
    static List<(string name, object data)> LookUp(string word)
    {
        var events = new List<(string, object)>();
        // A new adapter per lookup, so events from handlers attached in earlier LookUp calls
        // cannot mix into this list.
        var a = Load();
        a.overviewReadyStruct += new AEDWNAdapter.OverviewReadyStruct(d => events.Add(("overview", d)));
        a.searchPronunciationCompleted += new AEDWNAdapter.SearchPronunciationCompleted(d => events.Add(("pronunciation", d)));
        a.searcEtymologyCompleted += new AEDWNAdapter.SearchEtymologyCompleted(d => events.Add(("etymology", d)));
        a.searchImageCompleted += new AEDWNAdapter.SearchImageCompleted(d => events.Add(("image", d)));
        a.relatedReady += new AEDWNAdapter.AppendRelatedWords(r => events.Add(("related", r)));
        a.SearchWord(word, true, true);
        // Related rows are raised through relatedReady only when this call runs, after SearchWord.
        // They therefore follow the overview, pronunciation, etymology and image events.
        a.UpdateRelatedResult();
        return events;
    }

    /// <summary>
    /// The tier is 0 for the entry itself, 1 for a base form found by exception list or suffix
    /// rule, and 2 for a prefix match. queryWord can differ from what was typed: "hot d" is
    /// completed to "hot dog".
    /// </summary>
    [Theory]
    [InlineData("dog", "dog", "dog", 0)]        // the entry itself
    [InlineData("mice", "mice", "mouse", 1)]    // irregular plural: exception list
    [InlineData("barking", "barking", "bark", 1)] // regular inflection: suffix rule
    [InlineData("hot d", "hot dog", "hot dog", 2)] // prefix, across a space
    [InlineData("'tw", "'tween", "'tween", 2)]  // before the first entry of index.adv
    public void SuggestionsPutTheBestMatchFirst(string typed, string query, string entry, int tier)
    {
        var list = adapter.getSearchSuggestion(typed, false, 10, out List<int> tiers);
        Assert.Equal((query, entry, entry, tier), (list[0].queryWord, list[0].searchWord, list[0].presentWord, tiers[0]));
        Assert.InRange(list.Count, 1, 10);
        // The tiers must be in ascending order, so suggestions are grouped from best tier to
        // worst.
        Assert.Equal(tiers.OrderBy(t => t), tiers);
    }

    [Fact]
    public void PrefixSuggestionsAreSortedEntriesThatStartWithTheText()
    {
        // With a limit of 3, only the first three alphabetically sorted entries beginning with
        // "dogwo" come back, all at prefix tier 2.
        var list = adapter.getSearchSuggestion("dogwo", false, 3, out List<int> tiers);
        Assert.Equal(new[] { "dogwood", "dogwood family", "dogwood tree" }, list.Select(s => s.searchWord));
        Assert.Equal(new[] { 2, 2, 2 }, tiers);
    }

    [Fact]
    public void LookingUpDogGivesNounAndVerbThenPronunciationEtymologyAndPictures()
    {
        var events = LookUp("dog");
        Assert.Equal(new[] { "overview", "pronunciation", "etymology", "image" }, events.Take(4).Select(e => e.name));
        var overview = (List<WordOverview>)events[0].data;
        Assert.Equal(new[] { "Noun", "Verb" }, overview.Select(o => o.word_type_str));
        // Seven noun senses and one verb sense, in the order the parts of speech are listed.
        Assert.Equal(new[] { 7, 1 }, overview.Select(o => o.out_sense_count));
        var first = overview[0].synset_out_list[0].synset_output_data;
        Assert.StartsWith("a member of the genus Canis", first.definition);
        Assert.Equal(new[] { "domestic dog", "Canis familiaris" }, first.words);
        Assert.Contains("the dog barked all night", first.sample_sentences);
        Assert.StartsWith("go after with the intent to catch", overview[1].synset_out_list[0].synset_output_data.definition);
        var pronun = (List<string>)events[1].data;
        Assert.Equal(3, pronun.Count);
        Assert.Contains("d", pronun[1]);
        // Both lists are empty, matching the HJDictServiceClient answers of Fail_Search for
        // etymology and pictures.
        Assert.Empty((List<string>)events[2].data);
        Assert.Empty((List<string>)events[3].data);
    }

    [Fact]
    public void AnIrregularFormIsShownWithItsBaseForm()
    {
        var overview = (List<WordOverview>)LookUp("mice")[0].data;
        Assert.Equal("Noun", overview.Single().word_type_str);
        Assert.Equal("mouse", overview[0].irregular_words);
    }

    [Fact]
    public void RelatedRowsForGoodHoldItsAntonymsUnderTheAdjective()
    {
        // In these rows, type 0 marks a part-of-speech heading and type 2 marks a row tied to a
        // search through symbolIndex.
        var rows = LookUp("good").Where(e => e.name == "related").Select(e => (AED_FinalResult)e.data).ToList();
        Assert.Equal(new[] { "Noun", "Adjective", "Adverb" }, rows.Where(r => r.type == 0).Select(r => r.word));
        int adj = rows.FindIndex(r => r.type == 0 && r.word == "Adjective");
        Assert.Equal(1, rows[adj + 1].type);
        // symbolIndex is a position in the adapter's SearchList, so the antonym search is looked
        // up by where WordNet.ANTPTR sits in that list.
        int antonym = AED_SearchType_Static.AED_Searchtype.SearchList.IndexOf(WordNet.ANTPTR);
        // Skip(adj) starts the search at the Adjective heading, so the antonym row found is the
        // adjective's and not an earlier noun row.
        var ant = rows.Skip(adj).First(r => r.type == 2 && r.symbolIndex == antonym);
        Assert.Contains("bad", ant.word);
    }

    [Fact]
    public void AnUnknownWordGivesNoOverviewAndTheEmptyRow()
    {
        var events = LookUp("qwzxvk");
        Assert.Empty((List<WordOverview>)events[0].data);
        // An unknown word still yields exactly one related row, whose type is -1.
        Assert.Equal(new[] { -1 }, events.Where(e => e.name == "related").Select(e => ((AED_FinalResult)e.data).type));
    }

    [Fact]
    public void RandomWordIsAnEntry()
    {
        string word = adapter.RandomWord();
        // An exact lookup limited to one suggestion must return the word itself at tier 0, which
        // shows it is an entry.
        var list = adapter.getSearchSuggestion(word, false, 1, out List<int> tiers);
        Assert.Equal((word, 0), (list[0].searchWord, tiers[0]));
    }
}
