using Callisto;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Background;
using Windows.Networking.Connectivity;
using Windows.Storage;
using Windows.Storage.Streams;
using System.ServiceModel;
using HJDictSOAP;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AED_WN_CSharp
{
    /// <summary>
    /// What the app asks of the WordNet engine: search suggestions, the overview of a word, its
    /// related words and a random word. Pronunciation, etymology and pictures come from the HJDict
    /// service.
    /// </summary>
    public class AEDWNAdapter
    {
        public class SearchList
        {
            public string queryWord;    // what the user's text matched
            public string searchWord;   // the entry to look up
            public string presentWord;  // what the list shows
        }

        public delegate void OverviewReadyStruct(List<WordOverview> overviewList);
        public delegate void SearchPronunciationCompleted(List<string> data);
        public delegate void SearchEtymologyCompleted(List<string> data);
        public delegate void SearchImageCompleted(List<string> data);
        public delegate void AppendRelatedWords(AED_FinalResult result);
        public event OverviewReadyStruct overviewReadyStruct;
        public event SearchPronunciationCompleted searchPronunciationCompleted;
        public event SearchEtymologyCompleted searcEtymologyCompleted;
        public event SearchImageCompleted searchImageCompleted;
        public event AppendRelatedWords relatedReady;

        public string CurrentOriginalWord;
        public string watsonWord;

        static readonly string[] posNames = { "", "Noun", "Verb", "Adjective", "Adverb" };
        Stream[] indexStreams = new Stream[5];
        HJDictServiceClient hjdict = new HJDictServiceClient();
        Random random = new Random();
        // the overview of the last word looked up and, per entry, the form its senses belong to
        List<WordOverview> overviews = new List<WordOverview>();
        List<string> overviewForms = new List<string>();

        public void LoadData()
        {
            for (int pos = 1; pos <= WordNet.NUMPARTS; pos++)
                indexStreams[pos] = wnutil.fopen(WordNet.INDEXFILE + wnglobal_stat.wnglobal.partnames[pos]).Result;
        }

        /// <summary>
        /// The entries that start with text (best first: the entry itself, tier 0; base forms of an
        /// inflected text, tier 1; other entries starting with it, tier 2), at most max.
        /// </summary>
        public List<SearchList> getSearchSuggestion(string text, bool caseSensitive, int max, out List<int> tiers)
        {
            List<SearchList> result = new List<SearchList>();
            tiers = new List<int>();
            string key = (caseSensitive ? text : text.ToLower()).Replace(' ', '_');
            List<string> prefixed = new List<string>(), bases = new List<string>();
            lock (indexStreams)
            {
                for (int pos = 1; pos <= WordNet.NUMPARTS; pos++)
                {
                    int found = 0;
                    foreach (string line in ReadLines(indexStreams[pos], Seek(indexStreams[pos], key)))
                    {
                        string entry = line.Substring(0, line.IndexOf(' '));
                        if (string.CompareOrdinal(entry, key) < 0)
                            continue;
                        if (!entry.StartsWith(key, StringComparison.Ordinal) || found++ == max)
                            break;
                        prefixed.Add(entry);
                    }
                }
                // morph keeps its state between calls, so lookups must not interleave
                for (int pos = 1; pos <= WordNet.NUMPARTS; pos++)
                    for (string form = morph.morphstr(key, pos); !string.IsNullOrEmpty(form); form = morph.morphstr(null, pos))
                        bases.Add(form);
            }
            foreach (string entry in prefixed.Where(e => e == key).Take(1))
                Add(result, tiers, entry, entry, 0);
            foreach (string form in bases.Distinct().Where(f => f != key))
                Add(result, tiers, text, form, 1);
            foreach (string entry in prefixed.Distinct().Where(e => e != key && !bases.Contains(e)).OrderBy(e => e, StringComparer.Ordinal))
                Add(result, tiers, entry, entry, 2);
            if (result.Count > max)
            {
                result.RemoveRange(max, result.Count - max);
                tiers.RemoveRange(max, tiers.Count - max);
            }
            return result;
        }

        static void Add(List<SearchList> result, List<int> tiers, string query, string entry, int tier)
        {
            entry = entry.Replace('_', ' ');
            result.Add(new SearchList { queryWord = query.Replace('_', ' '), searchWord = entry, presentWord = entry });
            tiers.Add(tier);
        }

        /// <summary>
        /// Binary search of a sorted index file: an offset whose line is the last one before key
        /// (or a licence line, which starts with spaces) or the first one not before it.
        /// </summary>
        static long Seek(Stream fs, string key)
        {
            long beg = 0, end = fs.Length;
            while (end - beg > 1)
            {
                long mid = (beg + end) / 2;
                string line = ReadLines(fs, mid).FirstOrDefault();
                if (line != null && string.CompareOrdinal(line.Substring(0, line.IndexOf(' ')), key) >= 0)
                    end = mid;
                else
                    beg = mid;
            }
            return beg;
        }

        /// <summary>
        /// The lines of an index file from the first one that starts at or after offset.
        /// </summary>
        static IEnumerable<string> ReadLines(Stream fs, long offset)
        {
            fs.Seek(Math.Max(offset - 1, 0), SeekOrigin.Begin);
            StreamReader reader = new StreamReader(fs);
            if (offset > 0)
                reader.ReadLine();
            for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                yield return line;
        }

        /// <summary>
        /// Raises, in this order: the overview (one WordOverview per part of speech with senses),
        /// the pronunciation (general, US, UK), the etymology and the pictures.
        /// </summary>
        public void SearchWord(string word, bool searchPronunciation, bool searchOnline)
        {
            CurrentOriginalWord = watsonWord = word;
            string key = word.ToLower().Replace(' ', '_');
            overviews = new List<WordOverview>();
            overviewForms = new List<string>();
            for (int pos = 1; pos <= WordNet.NUMPARTS; pos++)
            {
                string form = key;
                string irregular = null;
                if (Search.is_defined(form, pos) == 0)
                {
                    lock (indexStreams)
                        form = irregular = morph.morphstr(key, pos);
                    if (string.IsNullOrEmpty(form))
                        continue;
                }
                WordOverview overview = ReadOverview(form, pos);
                if (overview.out_sense_count == 0)
                    continue;
                overview.word_type_idx = pos;
                overview.word_type_str = posNames[pos];
                overview.irregular_words = irregular == null ? null : irregular.Replace('_', ' ');
                overviews.Add(overview);
                overviewForms.Add(form);
            }
            if (overviewReadyStruct != null)
                overviewReadyStruct(overviews);

            if (searchPronunciation && searchPronunciationCompleted != null)
            {
                HJDictResult pronun = hjdict.GetPronunciation(word);
                List<string> data = new List<string> { "", "", "" };
                if (pronun.Error == null)
                {
                    data[1] = pronun.Data[0];
                    data[2] = pronun.Data[1];
                }
                searchPronunciationCompleted(data);
            }
            if (searchOnline)
            {
                HJDictResult ety = hjdict.GetEtymology(word);
                if (searcEtymologyCompleted != null)
                    searcEtymologyCompleted(ety.Error == null ? ety.Data : new List<string>());
                HJDictResult image = hjdict.GetImage(word);
                if (searchImageCompleted != null)
                    searchImageCompleted(image.Error == null ? image.Data : new List<string>());
            }
        }

        /// <summary>
        /// The senses of form: each synset without form itself, its definition and its samples.
        /// </summary>
        static WordOverview ReadOverview(string form, int pos)
        {
            WordOverview overview = new WordOverview { synset_out_list = new List<SenseOverview>() };
            foreach (FindInfo info in Search.findtheinfo(form, pos, WordNet.OVERVIEW, WordNet.ALLSENSES))
            {
                SynsetOutputData data = info.printSnsList[0];
                // the gloss "(definition; "sample"; "sample")"
                string[] parts = data.definition.Substring(1, data.definition.Length - 2).Split(new[] { "; " }, StringSplitOptions.None);
                data.definition = string.Join("; ", parts.Where(p => !p.StartsWith("\"")));
                data.sample_sentences = parts.Where(p => p.StartsWith("\"")).Select(p => p.Trim('"')).ToList();
                data.words.RemoveAll(w => w.ToLower() == form.Replace('_', ' '));
                overview.synset_out_list.Add(new SenseOverview { wordnet_idx = overview.synset_out_list.Count + 1, synset_output_data = data });
            }
            overview.out_sense_count = overview.synset_out_list.Count;
            return overview;
        }

        /// <summary>
        /// For the word last looked up, raises relatedReady per row: a part-of-speech heading
        /// (type 0), each sense (type 1) and that sense's relations (type 2); a single type -1 row
        /// when there is nothing.
        /// </summary>
        public void UpdateRelatedResult()
        {
            if (relatedReady == null)
                return;
            List<int> searchList = AED_SearchType_Static.AED_Searchtype.SearchList;
            for (int o = 0; o < overviews.Count; o++)
            {
                int pos = overviews[o].word_type_idx;
                string form = overviewForms[o];
                relatedReady(new AED_FinalResult { type = 0, word = overviews[o].word_type_str });
                List<string>[] relations = new List<string>[searchList.Count];
                for (int s = 0; s < searchList.Count; s++)
                    if (WordNet.available_search(form, pos, searchList[s]))
                        relations[s] = WordNet.do_search(form, pos, searchList[s], WordNet.ALLSENSES, "");
                for (int i = 0; i < overviews[o].synset_out_list.Count; i++)
                {
                    relatedReady(new AED_FinalResult { type = 1, symbol = (i + 1).ToString(), word = overviews[o].synset_out_list[i].synset_output_data.definition });
                    for (int s = 0; s < searchList.Count; s++)
                        if (relations[s] != null && i < relations[s].Count && relations[s][i].Trim().Length > 0)
                            relatedReady(new AED_FinalResult { type = 2, symbolIndex = s, word = relations[s][i] });
                }
            }
            if (overviews.Count == 0)
                relatedReady(new AED_FinalResult { type = -1 });
        }

        /// <summary>
        /// A random entry of the database.
        /// </summary>
        public string RandomWord()
        {
            lock (indexStreams)
            {
                Stream fs = indexStreams[random.Next(1, 5)];
                foreach (string line in ReadLines(fs, (long)(random.NextDouble() * fs.Length)))
                    if (line.IndexOf(' ') > 0)
                        return line.Substring(0, line.IndexOf(' ')).Replace('_', ' ');
            }
            return RandomWord();
        }
    }
}
