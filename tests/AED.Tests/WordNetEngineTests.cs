/*
 * Tests the WordNet engine through morph, binsrch, WordNet and Search against the real database.
 * It covers base forms, binary search on a sorted line file, the listing of available searches,
 * compact per-sense results and verbose output. The assembly attribute turns off parallel runs for
 * every test class in the assembly, because morph keeps its state in static fields between calls.
 */
using AED_WN_CSharp;
using Xunit;

// morph keeps its state in static fields between calls, so the classes must not run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AED.Tests
{
    // The WordNet engine against the real database (dict/ beside the test assembly), called through
    // WordNet and morph as the adapter calls them. Expected content is what the `wn` command shows.
    public class WordNetEngineTests
    {
        /// <summary>
        /// morphstr returns a base form for the given part of speech. For a phrase, the words are
        /// joined with underscores, so "came into being" gives come_into_being.
        /// </summary>
        [Theory]
        [InlineData("dogs", WordNet.NOUN, "dog")]
        [InlineData("went", WordNet.VERB, "go")]
        [InlineData("running", WordNet.VERB, "run")]
        [InlineData("came into being", WordNet.VERB, "come_into_being")] // verb and preposition
        public void Morphstr_FindsBaseForm(string word, int pos, string expected)
        {
            Assert.Equal(expected, morph.morphstr(word, pos));
        }

        [Fact]
        public void Morphstr_FollowUpCallsGiveEachLemmaOfAnException()
        {
            // Passing null continues with the word from the previous call, using the static state
            // in morph. "axes" yields "ax" and then "axis", and null comes back once no lemma is
            // left. These three calls only work in this order.
            Assert.Equal("ax", morph.morphstr("axes", WordNet.NOUN));
            Assert.Equal("axis", morph.morphstr(null, WordNet.NOUN));
            Assert.Null(morph.morphstr(null, WordNet.NOUN));
        }

        // A probe inside the last line reads the end of the file; the key is still found there.
        [Fact]
        public void BinSearch_FindsTheKeyOnTheLastLine()
        {
            // The last line is long, so a probe that lands inside it runs to the end of the stream
            // with no newline after. The line is still returned without its newline, and the out
            // value is discarded.
            var file = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes("a 1\nb 2\nc 3333333333\n"));
            Assert.Equal("c 3333333333", binsrch.bin_search("c", file, out _));
        }

        [Fact]
        public void DoIsDefined_ListsSearchesOfEachPartOfSpeech()
        {
            // The result is a text listing, for each part of speech that has the word, an
            // "Information available" header followed by "-code\t\tName" lines for each search it
            // supports.
            var lines = WordNet.do_is_defined("dog");
            Assert.Contains("\nInformation available for noun dog", lines);
            Assert.Contains("\nInformation available for verb dog", lines);
            Assert.DoesNotContain("\nInformation available for adj dog", lines);
            Assert.Contains("-hypen\t\tHypernyms", lines);
            Assert.Contains("-coorn\t\tCoordinate Terms (sisters)", lines);
            Assert.Contains("-framv\t\tVerb Frames", lines);
            // available_search answers for one word, part of speech and search. Dog has part
            // meronyms as a noun but no antonyms.
            Assert.True(WordNet.available_search("dog", WordNet.NOUN, WordNet.MERONYM));
            Assert.False(WordNet.available_search("dog", WordNet.NOUN, WordNet.ANTPTR));
        }

        // sense is the 0-based index into the per-sense list
        [Theory]
        [InlineData("dog", WordNet.NOUN, -WordNet.HYPERPTR, 0, "i) canine, canid <\u00A0carnivore <\u00A0placental")]
        [InlineData("dog", WordNet.NOUN, -WordNet.HYPERPTR, 0, "\nii) domestic animal, domesticated animal <\u00A0animal")]
        [InlineData("good", WordNet.ADJ, WordNet.ANTPTR, 0, "good: bad ╷ atrocious, abominable")]
        [InlineData("dog", WordNet.NOUN, WordNet.COORDS, 0, "i) bitch ╷ wolf ╷ jackal, Canis aureus")]
        [InlineData("run", WordNet.VERB, WordNet.DERIVATION, 0, "run (noun 7)  ╷ run (noun 3)  ╷ runner (noun 2)")]
        [InlineData("car", WordNet.NOUN, WordNet.MERONYM, 0, "air bag ╷ auto accessory ╷ automobile engine")]
        [InlineData("computer", WordNet.NOUN, WordNet.CLASS, 0, "incompatible ╷ up ╷ interconnection")]
        public void DoSearch_Compact_Contains(string word, int pos, int search, int sense, string expected)
        {
            // With ALLSENSES and an empty label, do_search returns one string per sense, and sense
            // picks the element.
            Assert.Contains(expected, WordNet.do_search(word, pos, search, WordNet.ALLSENSES, "")[sense]);
        }

        [Theory]
        [InlineData("dog", WordNet.NOUN, WordNet.HYPERPTR, 1, "unpleasant woman, disagreeable woman")]
        [InlineData("good", WordNet.ADJ, WordNet.ANTPTR, 1, "meager, meagre, meagerly, stingy, scrimpy")]
        [InlineData("man", WordNet.NOUN, WordNet.ANTPTR, 0, "woman")]
        [InlineData("man", WordNet.NOUN, WordNet.ANTPTR, 1, "")]
        [InlineData("run", WordNet.VERB, WordNet.FRAMES, 0, "The horses run across the field")]
        [InlineData("run", WordNet.VERB, WordNet.FRAMES, 1, "Something ----s\nSomebody ----s\nSomebody ----s PP")]
        [InlineData("computer", WordNet.NOUN, WordNet.CLASSIFICATION, 0, "computer science, computing")]
        [InlineData("academic", WordNet.ADJ, WordNet.PERTPTR, 0, "academia, academe\u00A0>\u00A0world, domain")]
        [InlineData("quickly", WordNet.ADV, WordNet.PERTPTR, 2, "flying, quick, fast")]
        public void DoSearch_Compact_Equals(string word, int pos, int search, int sense, string expected)
        {
            // Each case must equal the whole string for that sense, not just contain it.
            Assert.Equal(expected, WordNet.do_search(word, pos, search, WordNet.ALLSENSES, "")[sense]);
        }

        [Fact]
        public void DoSearch_Verbose_OneSense()
        {
            // A sense number and a non-empty label switch to the verbose layout, with a header
            // line, "Sense N:" and one deeper indent per hypernym level. Only the requested sense
            // is printed.
            WordNet.do_search("dog", WordNet.NOUN, -WordNet.HYPERPTR, 1, "Hypernyms", out string result);
            Assert.StartsWith("\nHypernyms of noun dog \nSense 1: \n1:   >canine, canid\n2:     >carnivore\n", result);
            Assert.Contains("\n1:   >domestic animal, domesticated animal\n", result);
            Assert.DoesNotContain("Sense 2", result);
        }

        [Fact]
        public void DoSearch_Verbose_BaseFormOfAnInflectedWord()
        {
            // An inflected word is reported under its base form, so the header names "dog" rather
            // than "dogs".
            WordNet.do_search("dogs", WordNet.NOUN, -WordNet.HYPERPTR, 1, "Hypernyms", out string result);
            Assert.Contains("Hypernyms of noun dog ", result);
            Assert.Contains("\n1:   >canine, canid\n", result);
        }

        [Fact]
        public void UnknownWord_GivesEmptyResults()
        {
            // An unknown word gives an empty list, an empty verbose string, an empty listing and a
            // zero result from is_defined.
            Assert.Empty(WordNet.do_search("xyzzyq", WordNet.NOUN, WordNet.HYPERPTR, WordNet.ALLSENSES, ""));
            WordNet.do_search("xyzzyq", WordNet.NOUN, WordNet.HYPERPTR, WordNet.ALLSENSES, "Hypernyms", out string result);
            Assert.Equal("", result);
            Assert.Empty(WordNet.do_is_defined("xyzzyq"));
            Assert.Equal(0u, Search.is_defined("xyzzyq", WordNet.VERB));
        }
    }
}
