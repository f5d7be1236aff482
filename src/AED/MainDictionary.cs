/*
 * Serves as the app's dictionary layer: it runs word searches through a shared adapter on the
 * thread pool, turns the adapter's callback data into render models for the UI, and keeps recent
 * and favourite word lists in local storage. RenderDefinitionList starts a lookup by creating a
 * fresh renderWord, setting the add-to-recent flag and asking the adapter to search. The adapter's
 * events then fill renderResult, EtyRenderResult, PictureResult, RelatedResult and the
 * pronunciation fields of renderWord through the handlers wired in the constructor. The overview
 * handler recreates the etymology and picture lists that the later handlers append to, and it may
 * push the first definition into a list store through addToListStore. Suggestion searches run in
 * the background, overwrite the shared SenseResult field, and report completion through an event,
 * an AutoResetEvent and a busy flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Windows.System.Threading;
using System.Threading;
using ThreadPool = Windows.System.Threading.ThreadPool;
using System.IO;
using Windows.UI.Xaml;
using Windows.ApplicationModel.Core;
using Windows.UI.Core;
using Windows.Foundation;
using AED_WN_CSharp;
using Windows.ApplicationModel.Resources;
using AED_NT;

using Windows.Storage;
namespace AED
{
    public class MainDictionary
    {

        /// <summary>
        /// Signature used to record a word and its first definition, raised from the overview
        /// handler when a lookup asked to be added to recents.
        /// </summary>
        public delegate void AddToListStore(string word, string definition);
        public event AddToListStore addToListStore;
        public List<SenseCondenseModel> SenseResult;
        /// <summary>
        /// Default result cap, used whenever a caller passes a maximum of zero or less, such as the
        /// -1 passed by the single-argument SearchSense.
        /// </summary>
        public int maximumNumberOfWordReturn = 10;
        const int maximumNumberRecents = 50;
        const string recentPath = "recent.bin";
        const string recentIdxPath = "recentIdx.bin";
        const string recentDBPath = "recentDB.bin";
        const string favPath = "fav.bin";
        const string favIdxPath = "favIdx.bin";
        const string favDBPath = "favDB.bin";
        /// <summary>
        /// Type 0 marks the recent list, which Add_List trims to maximumNumberRecents; type 1 is
        /// the favourite list, which has no cap.
        /// </summary>
        public AEDListStore recentListStore = new AEDListStore(0, recentPath, recentIdxPath, recentDBPath);
        public AEDListStore favListStore = new AEDListStore(1, favPath, favIdxPath, favDBPath);

        public int DefinitionPageRecentListOffset;
        public int DefinitionPageSelectedSenseGlobal;

        /// <summary>
        /// Reset when a background suggestion search starts and set when it finishes, so a thread
        /// waiting on it blocks until the current search is done.
        /// </summary>
        public AutoResetEvent SearchString_CompletedSet = new AutoResetEvent(false);
        public delegate void SearchString_Completed(AsyncStatus status);
        public event SearchString_Completed SearchString_CompletedEvent;
        public IAsyncAction SearchString_Action;
        public ObservableCollection<Render> SampleRenderList { get; set; }
        public ObservableCollection<SenseCondenseModel> SampleSenseList { get; set; }
        public ObservableCollection<SenseCondenseModel> SampleFavoriteList { get; set; }
        public ObservableCollection<RelatedWordModel> SampleHypernymList { get; set; }
        public ObservableCollection<RelatedWordModel> SampleHyponymList { get; set; }
        public ObservableCollection<RelationRender> SampleRelationList { get; set; }
        public ObservableCollection<RelatedWordModel>[] RelatedWordList { get; set; }
        /// <summary>
        /// Not read or written by any code in this class.
        /// </summary>
        long SenseDatalength;
        public static AEDWNAdapter AEDWnAdapter;
        public static CoreDispatcher UIdispatcher;
        public ObservableCollection<AED_NT.RelationRender> RelatedResult = new ObservableCollection<AED_NT.RelationRender>();

        /// <summary>
        /// Set by RenderDefinitionList and cleared by the overview handler, so each lookup adds at
        /// most one entry to the list store.
        /// </summary>
        bool addToRecent = false;
        /// <summary>
        /// Both null checks pass on a fresh instance, so the sense list and the four related-word
        /// collections are always created here before any handler runs.
        /// </summary>
        public MainDictionary()
        {
            if (SenseResult == null)
            {
                SenseResult = new List<SenseCondenseModel>();
            }
            if (RelatedWordList == null)
            {
                RelatedWordList = new ObservableCollection<RelatedWordModel>[4];
                for (int i = 0; i < RelatedWordList.Length; i++)
                {
                    if (RelatedWordList[i] == null)
                    {
                        RelatedWordList[i] = new ObservableCollection<RelatedWordModel>();
                    }
                } 
            }

            // The adapter is held in a static field, so every MainDictionary instance replaces it
            // and the last one constructed receives the callbacks wired below.
            AEDWnAdapter = new AEDWNAdapter();
            AEDWnAdapter.overviewReadyStruct += new AEDWNAdapter.OverviewReadyStruct(AEDWnAdapter_overviewReadyStruct);
            AEDWnAdapter.searchPronunciationCompleted += new AEDWNAdapter.SearchPronunciationCompleted(AEDWnAdapter_searchPronunciationCompleted);
            AEDWnAdapter.searcEtymologyCompleted += new AEDWNAdapter.SearchEtymologyCompleted(AEDWnAdapter_searcEtymologyCompleted);
            AEDWnAdapter.searchImageCompleted += new AEDWNAdapter.SearchImageCompleted(AEDWnAdapter_searchImageCompleted);
            AEDWnAdapter.relatedReady += new AEDWNAdapter.AppendRelatedWords(AEDWnAdapter_relatedReady);
        }

        /// <summary>
        /// Adds one relation render per adapter callback; RenderDefinitionList clears the
        /// collection before requesting related results, so it holds only the current word's
        /// relations.
        /// </summary>
        void AEDWnAdapter_relatedReady(AED_WN_CSharp.AED_FinalResult result)
        {
            // The add is queued on the main view's dispatcher and not awaited, so items appear in
            // callback order but after this method returns.
            CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
            {
                RelatedResult.Add(AED_NT.AED_Ori.Generate_RelationRender(result,18,16));
            }));

        }

        /// <summary>
        /// Reads the list as pairs of path and caption: the index inside the loop body and the loop
        /// header each advance i by one per pair. For data {p0, c0, p1, c1}, the first pass reads
        /// p0 and c0 with i = 1, so Index = 0; the second pass reads p1 and c1 with i = 3, so Index
        /// = 1.
        /// </summary>
        void AEDWnAdapter_searchImageCompleted(List<string> data)
        {

            for (int i = 0; i < data.Count; i++)
            {
                PictureModel photo = new PictureModel();
                // The adapter gives only the path part of the image address; the Wikimedia Commons
                // prefix is added here.
                photo.Link = "http://upload.wikimedia.org/wikipedia/commons/" + data[i++];
                photo.Caption = data[i];
                photo.Index = i / 2;
                // PictureResult is created by the overview handler, so these images are appended
                // to the lists of the current lookup.
                PictureResult.Add(photo);
                
            }
        }

        /// <summary>
        /// Each string in data is one etymology entry. Every entry after the first gets a number
        /// row before it, so the second entry is headed "[2]", the third "[3]" and so on, and the
        /// first entry has no header.
        /// </summary>
        void AEDWnAdapter_searcEtymologyCompleted(List<string> data)
        {
            int i = 0;
            foreach(string d in data){
                if (i > 0)
                {
                    EtyRenderResult.Add(new EtymologyRenderModel { Number = "[" + (i + 1).ToString() + "]", Row1Visibility = Visibility.Collapsed, Row2Visibility = Visibility.Collapsed, NumberVisibility = Visibility.Visible });
                }
                // Splits the entry into lines on tabs, and empty pieces are dropped.
                string[] lines = d.Split(new Char[] {'\t'},StringSplitOptions.RemoveEmptyEntries);
                foreach (string line in lines)
                {
                    // Lines shorter than three characters are skipped, which also keeps the
                    // three-character prefix test below in range.
                    if (line.Length >= 3)
                    {
                        // A line starting with space, bullet, space becomes a bullet row with that
                        // prefix removed, shown in the second row; any other line becomes a span
                        // shown in the first row.
                        if (line.Substring(0,3) == " • ")
                        {
                            EtymologyRenderModel renderWord = new EtymologyRenderModel { Bullet = "•", Definition = line.Remove(0,3), Row1Visibility = Visibility.Collapsed, Row2Visibility = Visibility.Visible };
                            EtyRenderResult.Add(renderWord);
                        }
                        else
                        {
                            EtymologyRenderModel renderWord = new EtymologyRenderModel { DefinitionSpan = line, Row1Visibility = Visibility.Visible, Row2Visibility = Visibility.Collapsed };
                            EtyRenderResult.Add(renderWord);
                        }
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Expects at least three values, in the order general, US and UK pronunciation, and writes
        /// them onto the renderWord created by RenderDefinitionList.
        /// </summary>
        void AEDWnAdapter_searchPronunciationCompleted(List<string> data)
        {
            renderWord.Pronun = data[0];
            renderWord.PronunUS = data[1];
            renderWord.PronunUK = data[2];
        }

      

        public List<PictureModel> PictureResult { get; set; }

        public List<EtymologyRenderModel> EtyRenderResult { get; set; }

        public ObservableCollection<Render> renderResult { get; set; }

        /// <summary>
        /// Replaced by each RenderDefinitionList call; the pronunciation handler writes into
        /// whichever instance is current when it runs.
        /// </summary>
        public SenseCondenseModel renderWord { get; set; }
        string[] wordType = {"Noun",
                                 "Verb",
                                 "Adjective",
                                 "Adverb",
                                 "Adjective Satellite"};
        public bool IsDataLoaded { get; private set; }
        /// <summary>
        /// The method contains no await, so the adapter load runs synchronously before IsDataLoaded
        /// is set and dataLoadedEvent is raised.
        /// </summary>
        public async Task LoadData()
        {
            AEDWnAdapter.LoadData();

            IsDataLoaded = true;
            if (dataLoadedEvent != null)
                dataLoadedEvent();
        }
        public delegate void dataLoadedTrigger();
        public event dataLoadedTrigger dataLoadedEvent;
        public bool isSearchStringBusy { get; internal set; }

        /// <summary>
        /// Fire-and-forget search that stores its result in SenseResult. The busy flag and the
        /// reset happen before the work item is queued, so a waiter on SearchString_CompletedSet
        /// cannot pass until this run's completion handler sets it.
        /// </summary>
        public void SearchSense(String searchString, int resultCount)
        {

            isSearchStringBusy = true;
            SearchString_CompletedSet.Reset();
            SearchString_Action = ThreadPool.RunAsync(
                (source) =>
                {
                    SearchSense(source, searchString, resultCount);
                });
            // The completion handler runs for completed, cancelled and failed runs alike; it
            // raises the event with that status, then signals the wait handle and clears the busy
            // flag.
            SearchString_Action.Completed += (each, status) =>
            {
                if (SearchString_CompletedEvent != null)
                {
                    SearchString_CompletedEvent(status);
                }
                SearchString_CompletedSet.Set();
                isSearchStringBusy = false;
            };

        }


        /// <summary>
        /// Passes -1 as the count, which the five-argument overload replaces with
        /// maximumNumberOfWordReturn; the result is captured from the pool thread once the awaited
        /// action finishes.
        /// </summary>
        public async Task<List<SenseCondenseModel>> SearchSense(String searchString)
        {

            List<SenseCondenseModel> searchResult = new List<SenseCondenseModel>();
            await ThreadPool.RunAsync(
                (source) =>
                {
                    searchResult = SearchSense(source, searchString, -1);
                });

            return searchResult;
        }

        /// <summary>
        /// Shared worker for the background overloads, and it writes the result into the
        /// SenseResult field as well as returning it. Empty input gives an empty list with no
        /// placeholder.
        /// </summary>
        List<SenseCondenseModel> SearchSense(IAsyncAction source, String searchString, int resultCount)
        {
            if (searchString == "")
            {
                SenseResult = new List<SenseCondenseModel>();
            }
            else
            {
                bool isCaseSentitive = false;
                try
                {
                    // Text before the first comma is searched, with the case-sensitive flag set:
                    // "Apple,x" searches "Apple". A leading comma leaves nothing to search, so the
                    // throw sends control to the catch, which gives an empty list and then the
                    // "not found" entry.
                    if (searchString.Contains(","))
                    {
                        searchString = searchString.Substring(0, searchString.IndexOf(','));
                        if (searchString.Length == 0)
                            throw new Exception();
                        isCaseSentitive = true;
                    }
                    SenseResult = SearchSense(source, searchString, resultCount, isCaseSentitive, false);
                }
                catch
                {
                    SenseResult = new List<SenseCondenseModel>();
                }
                // The "not found" placeholder is added only when the search was not cancelled, so
                // a cancelled search leaves an empty list.
                if (source.Status != AsyncStatus.Canceled && SenseResult.Count == 0)
                {
                    SenseResult.Add(new SenseCondenseModel { Word = "not found" });
                }
            }
            return SenseResult;
        }

        /// <summary>
        /// Awaitable wrapper that runs the five-argument search on the thread pool and returns its
        /// list after the action completes.
        /// </summary>
        public async Task<List<SenseCondenseModel>> SearchSense(String startWith, int maximumNumber, bool isCaseSentitive, bool isExactMatch)
        {
            List<SenseCondenseModel> foundSense = new List<SenseCondenseModel>();
            await ThreadPool.RunAsync(
                (source) =>
                {
                    foundSense = SearchSense(source, startWith, maximumNumber, isCaseSentitive, isExactMatch);
                });

            return foundSense;
        }

        public int dotStreamPos;
        public int[] numberStreamPos;
        public int[,] alphabetAlphabetStreamPos;
        public int senseEndStreamPos;
        public Stream wordsStream;
        public long wordsStreamLength;
        Stream[] definitionStream;
        int[][] definitionStreamPos;
        public bool cancelRead;
        public bool isReadBusy;

        /// <summary>
        /// Times a full read of the sense records in wordsStream, starting at senseEndStreamPos and
        /// going to the end of the stream. Each record is a word string, a count n, n definition
        /// indexes as Int32, then US and UK pronunciation strings.
        /// </summary>
        void BenchmarkLoadSense()
        {
            Stopwatch s = new Stopwatch();
            s.Start();
            wordsStream.Seek(0, SeekOrigin.Begin);
            // The header Int32 is read first, but the seek that follows moves to
            // senseEndStreamPos, so the read position does not depend on it.
            BinaryReader Headerread = new BinaryReader(wordsStream);
            Headerread.ReadInt32();
            int end_stream_pos = senseEndStreamPos;
            
            wordsStream.Seek(senseEndStreamPos, SeekOrigin.Begin);
            List<SenseCondenseModel> load = new List<SenseCondenseModel>();
            int[] intRead = new int[2];
            String tmpWord;
            String tmpPronunUS;
            String tmpPronunUK;
            int total_len = (int)Headerread.BaseStream.Length;
            long here = Headerread.BaseStream.Position;
            while ((int)Headerread.BaseStream.Position < total_len)
            {
                List<SenseCondenseInternalModel> defListPos = new List<SenseCondenseInternalModel>();
                int subsense = 0;
                tmpWord = Headerread.ReadString();
                subsense = Headerread.ReadInt32();
                for (int j = 0; j < subsense; j++ )
                {
                    defListPos.Add(new SenseCondenseInternalModel
                    {
                        DefIndex = Headerread.ReadInt32(),
                    });
                }
                tmpPronunUS = Headerread.ReadString();
                tmpPronunUK = Headerread.ReadString();

                load.Add(new SenseCondenseModel
                {
                    Word = tmpWord,
                    SenseCondenseInternalList = defListPos,
                    PronunUS = tmpPronunUS,
                    PronunUK = tmpPronunUK
                });
                
            }
            string s1 = load[load.Count - 1].Word;
            s.Stop();
            long ms = s.ElapsedMilliseconds;
        }


        /// <summary>
        /// Counts characters above code 255 as two units and the rest as one: "aé中" gives 1 + 1 + 2
        /// = 4, since é is code 233.
        /// </summary>
        int countString(string word)
        {
            int total = 0;
            foreach (char c in word.ToCharArray())
            {
                if (c > 255) total += 2;
                else total++;
            }
            return total;
        }


        /// <summary>
        /// Gets suggestions from the adapter and maps each one to a model. queryWord becomes
        /// SearchWord, searchWord becomes RootWord, presentWord becomes Word, and the sense list
        /// and pronunciations start empty. Empty input returns an empty list without calling the
        /// adapter.
        /// </summary>
        public List<SenseCondenseModel> SearchSense(IAsyncAction source, String searchString, int maximumNumber, bool isCaseSentitive, bool isExactMatch)
        {
            if (maximumNumber <= 0)
                maximumNumber = maximumNumberOfWordReturn;
            List<SenseCondenseModel> foundSense = new List<SenseCondenseModel>();
            if (searchString == "") return foundSense;
            List<int> listResultTier;
            List<AEDWNAdapter.SearchList> res = AEDWnAdapter.getSearchSuggestion(searchString, false, maximumNumber, out listResultTier);

            

            // Extra results are cut from the end: with a cap of 10 and 13 results, the last 3 are
            // removed.
            if (res.Count() > maximumNumber)
            {
                int removeCount = res.Count() - maximumNumber;
                res.RemoveRange(res.Count()-removeCount, removeCount);
            }
                
            foreach (AEDWNAdapter.SearchList iter in res)
            {
                foundSense.Add(new SenseCondenseModel
                {
                    SearchWord = iter.queryWord,
                    RootWord = iter.searchWord,
                    Word = iter.presentWord,
                    SenseCondenseInternalList = new List<SenseCondenseInternalModel>(),
                    Pronun = "",
                    PronunUS = "",
                    PronunUK = ""
                });
                
            }
            // An exact match keeps only entries whose RootWord equals the search string exactly.
            // The loop runs backwards so that each removal does not shift the entries still to be
            // checked.
            if (isExactMatch)
            {
                if (foundSense != null && foundSense.Count > 0)
                {
                    for (int i = foundSense.Count - 1; i >= 0; i--)
                    {
                        if (foundSense[i].RootWord != searchString)
                            foundSense.RemoveAt(i);
                            
                    }
                }
            }
            return foundSense;
            
        }
                    
        public delegate void AddToList(SenseCondenseModel sense);
        /// <summary>
        /// Builds a new renderResult from the overview list, with one Render per synset of each
        /// word type that has senses. Number restarts at "1." for each word type, while Index
        /// counts across all of them: a noun with two senses followed by a verb with one gives
        /// Numbers 1., 2., 1. and Indexes 0, 1, 2.
        /// </summary>
        async void AEDWnAdapter_overviewReadyStruct(List<WordOverview> overviewList)
        {

            renderResult = new ObservableCollection<Render>();
            foreach (WordOverview word_overview in overviewList)
            {
                if (word_overview.out_sense_count != 0)
                {
                    for (int i = 0; i < word_overview.synset_out_list.Count; i++)
                    {
                        SynsetOutputData synset_data = word_overview.synset_out_list[i].synset_output_data;
                        // This local shadows the renderWord property; it is a display row and is
                        // not the selected word model.
                        Render renderWord = new Render();
                        // Only the first synset of each word type shows the type label and any
                        // irregular forms; the rows after it hide the label.
                        if (i == 0)
                        {
                            renderWord.WordType = word_overview.word_type_str;
                            renderWord.wordTypeVisibility = Visibility.Visible;
                            if (word_overview.irregular_words != null)
                            {
                                renderWord.IrregularWordVisibility = Visibility.Visible;
                                renderWord.IrregularWord = word_overview.irregular_words;
                            }

                        }
                        else
                        {
                            renderWord.wordTypeVisibility = Visibility.Collapsed;
                        }
                        renderWord.Definition = synset_data.definition;
                        // The first definition of the first word type is sent to the list store
                        // once, and clearing the flag keeps later synsets and word types from
                        // adding it again.
                        if (i == 0 && addToRecent)
                        {
                            addToListStore(AEDWnAdapter.CurrentOriginalWord, synset_data.definition);
                            addToRecent = false;
                        }
                        renderWord.Number = String.Concat((i + 1).ToString(), ".");
                        renderWord.NumberInt = i + 1;
                        List<String> lvec = synset_data.words;
                        renderWord.Words = "";
                        // Synonyms are joined with "; " and wrapped in parentheses, so ["car",
                        // "auto"] gives "(car; auto)"; an empty synonym list hides the words row
                        // instead.
                        for (int ii = 0; ii < lvec.Count; ii++)
                        {
                            if (ii > 0) renderWord.Words += "; ";
                            renderWord.Words += lvec[ii];
                        }
                        if (renderWord.Words != "")
                        {
                            renderWord.Words = String.Concat("(", renderWord.Words, ")");
                        }
                        else
                        {
                            renderWord.WordsVisibility = Visibility.Collapsed;
                        }

                        if (synset_data.sample_sentences.Count > 0)
                        {
                            // Each sample sentence gets a "٠ " prefix, and a newline goes between
                            // sentences but not after the last one.
                            for (int jj = 0; jj < synset_data.sample_sentences.Count; jj++)
                            {
                                renderWord.Sentences += "٠ " + synset_data.sample_sentences[jj];
                                if (jj != synset_data.sample_sentences.Count - 1)
                                    renderWord.Sentences += Environment.NewLine;
                            }
                        }
                        else
                        {
                            renderWord.SentencesVisibility = Visibility.Collapsed;
                        }
                        renderWord.Index = renderResult.Count;
                        renderResult.Add(renderWord);

                    }
                }
            }

            addToRecent = false;
            // The etymology and image handlers append to these lists, so they depend on these
            // fresh lists being created here for the current lookup.
            EtyRenderResult = new List<EtymologyRenderModel>();
            PictureResult = new List<PictureModel>();

        }

        public delegate void SearchCharacter();

        /// <summary>
        /// Starts a full lookup of the selected word's RootWord. The fresh renderWord and the
        /// add-to-recent flag must be set before the adapter search starts, because the overview
        /// and pronunciation handlers read them.
        /// </summary>
        public void RenderDefinitionList(SenseCondenseModel selectedWord, bool addToRecentStore)
        {
            App.PreviousSelectedWord = selectedWord.Word;
            // Assigned through App.Dictionary, while the next line sets fields on this instance's
            // renderWord; the two refer to the same model only when App.Dictionary is this
            // instance.
            App.Dictionary.renderWord = new SenseCondenseModel();
            renderWord.RootWord = renderWord.Word = renderWord.SearchWord = selectedWord.RootWord;
            addToRecent = addToRecentStore;
            AEDWnAdapter.SearchWord(selectedWord.RootWord, true, true);
            // The related collection is cleared before the adapter is asked for related results,
            // so the relatedReady callbacks fill it only with this word's relations.
            RelatedResult.Clear();
            AEDWnAdapter.UpdateRelatedResult();
        }

        /// <summary>
        /// Holds two parallel lists in which the word at an index goes with the definition at the
        /// same index, and every add and remove changes both together. Words and definitions are
        /// saved to separate files, each written as an Int32 count followed by length-prefixed
        /// strings.
        /// </summary>
        public class AEDListStore
        {
            public ObservableCollection<String> WordList { get; set; }
            public ObservableCollection<String> DefList { get; set; }
            private int _type = 0;
            private string filepath = "";
            private string indexpath = "";
            private string defpath = "";

            public AEDListStore(int type, string path, string idxpath, string dpath)
            {
                filepath = path;
                indexpath = idxpath;
                _type = type;
                defpath = dpath;
            }

            /// <summary>
            /// Nothing is written when WordList is null. The word file and then the definition file
            /// are each replaced in full, and any exception is swallowed, so a failure after the
            /// first file can leave the two files with different counts.
            /// </summary>
            public async void Save_List()
            {
                try
                {
                    if (WordList != null)
                    {
                        StorageFile sampleFile = await Windows.Storage.ApplicationData.Current.LocalFolder.CreateFileAsync(filepath, CreationCollisionOption.ReplaceExisting);
                        Stream writeStream = await sampleFile.OpenStreamForWriteAsync();
                        using (BinaryWriter write = new BinaryWriter(writeStream))
                        {
                            write.Write(WordList.Count);
                            foreach (string word in WordList)
                            {
                                write.Write(word);
                            }

                        }
                        sampleFile = await Windows.Storage.ApplicationData.Current.LocalFolder.CreateFileAsync(defpath, CreationCollisionOption.ReplaceExisting);

                        writeStream = await sampleFile.OpenStreamForWriteAsync();

                        using (BinaryWriter write = new BinaryWriter(writeStream))
                        {
                            write.Write(DefList.Count);
                            foreach (string word in DefList)
                            {
                                write.Write(word);
                            }

                        }

                    }
                }
                catch (Exception ex) { }
            }


            /// <summary>
            /// DefList is cleared only when WordList has entries, and both lists are emptied
            /// together.
            /// </summary>
            public void Remove_All_List()
            {
                if (WordList != null && WordList.Count > 0)
                {
                    WordList.Clear();
                    DefList.Clear();
                }
            }
            /// <summary>
            /// Creates the lists when they are missing, then appends words from the word file and
            /// definitions from the definition file. Any exception is swallowed, so a failed read
            /// leaves whatever entries were loaded before the failure.
            /// </summary>
            public async Task Read_List()
            {
                try
                {
                    if (WordList == null)
                    {
                        WordList = new ObservableCollection<string>();
                        DefList = new ObservableCollection<string>();
                    }
                    StorageFile sampleFile = await Windows.Storage.ApplicationData.Current.LocalFolder.GetFileAsync(filepath);
                    Stream writeStream = await sampleFile.OpenStreamForWriteAsync();
                    Stream readStream = writeStream;
                    using (readStream)
                    {
                        if (readStream.Length == 0)
                        {
                            sampleFile = await Windows.Storage.ApplicationData.Current.LocalFolder.CreateFileAsync(filepath, CreationCollisionOption.ReplaceExisting);
                        }

                        using (BinaryReader read = new BinaryReader(readStream))
                        {
                            int total = read.ReadInt32();
                            for (int i = 0; i < total; i++)
                            {
                                WordList.Add(read.ReadString());
                            }
                        }
                    }
                    readStream = null;

                    // OpenIfExists creates an empty definition file when none exists, and the
                    // zero-length check below then reads a count of 0.
                    sampleFile = await Windows.Storage.ApplicationData.Current.LocalFolder.CreateFileAsync(defpath, CreationCollisionOption.OpenIfExists);

                    writeStream = await sampleFile.OpenStreamForWriteAsync();

                    using (BinaryReader read = new BinaryReader(writeStream))
                    {
                        int total = writeStream.Length != 0 ? read.ReadInt32() : 0;
                        // One definition is added per loaded word, padded with empty strings when
                        // the file holds fewer: 5 words and 3 stored definitions give 3 read
                        // values plus 2 empty ones, so both lists have the same length.
                        for (int i = 0; i < WordList.Count; i++)
                        {
                            if (i < total)
                                DefList.Add(read.ReadString());
                            else
                                DefList.Add("");
                        }

                    }

                }
                catch (Exception ex) { }
            }



            /// <summary>
            /// Puts the word and definition at the front of the lists. If the word is already
            /// present and move_to_top is false, nothing changes; if move_to_top is true, the old
            /// entry is removed first, so the word appears only once, at index 0.
            /// </summary>
            public void Add_List(string searchWord, string def, bool move_to_top)
            {
                if (WordList == null || DefList == null)
                {
                    WordList = new ObservableCollection<string>();
                    DefList = new ObservableCollection<string>();
                }
                else
                {
                    for (int i = 0; i < WordList.Count; i++)
                    {
                        if (WordList[i] == searchWord)
                        {
                            if (move_to_top)
                            {
                                WordList.RemoveAt(i);
                                DefList.RemoveAt(i);
                            }
                            else return;
                        }
                    }
                }
                WordList.Insert(0, searchWord);
                DefList.Insert(0, def);
                // Only the recent list is capped: adding a 51st word drops the last one, which is
                // the oldest, from both lists.
                if (_type == 0)
                {
                    while (WordList.Count > maximumNumberRecents)
                    {
                        WordList.RemoveAt(WordList.Count - 1);
                        DefList.RemoveAt(DefList.Count - 1);
                    }
                }
            }
            /// <summary>
            /// Removes every entry whose word equals searchWord, along with the definition at the
            /// same index; it matches by word, not by position.
            /// </summary>
            public void Remove_List(string searchWord, int index)
            {
                if (WordList == null || DefList == null)
                {
                    return;
                }
                for (int i = 0; i < WordList.Count; i++)
                {
                    if (WordList[i] == searchWord)
                    {
                        WordList.RemoveAt(i);
                        DefList.RemoveAt(i);
                    }

                }

            }
        }

    }
}
