/*
 * Defines the WordNet relation kinds to search and the plain data holders that collect search
 * output. AED_SearchType copies WordNet pointer constants into named fields, gathers them in
 * SearchList and keeps two fifteen-entry lists of codes and display characters beside it;
 * AED_SearchType_Static exposes one shared instance. FindInfo groups per-search lists of
 * TracePtrs, TraceCoordns, TraceAdjAnt, TraceNomins, ClassificationData, VerbFrames and
 * SynsetOutputData, the last being the shared record of a synset's words, definition, sample
 * sentences and antonyms. SearchResults holds per-form sense counts sized by WordNet.MAX_FORMS.
 * Every list member is created at construction, so callers can add to it without null checks.
 */
using System;
using System.Collections.Generic;
using Windows.UI.Xaml;

namespace AED_WN_CSharp
{
    public static class AED_SearchType_Static
    {
        /// <summary>
        /// One instance, built when this class is first used, so every caller reads the same lists.
        /// </summary>
        public static AED_SearchType AED_Searchtype = new AED_SearchType();
    }

    public class AED_SearchType 
    {
        /// <summary>
        /// These are instance fields copied from WordNet constants when the object is built, not
        /// constants themselves.
        /// </summary>
        public int Synonyms = WordNet.SIMPTR; //SN
        public int Antonym = WordNet.ANTPTR; // ANT
        public int Hypernym = WordNet.HYPERPTR;
        public int Coord = WordNet.COORDS;
        public int Hyponym = WordNet.HYPOPTR;
        public int Meronym = WordNet.MERONYM;
        public int Holonym = WordNet.HOLONYM;
        public int Entailment = WordNet.ENTAILPTR;
        public int CauseTo = WordNet.CAUSETO;
        public int Domain = WordNet.CLASSIFICATION;
        public int DomainTerms = WordNet.CLASS;
        public int Attribute = WordNet.ATTRIBUTE;
        public int DerivedForms = WordNet.DERIVATION;
        public int Pertainyms = WordNet.PERTPTR;
        public int VerbFrames = WordNet.FRAMES;

        /// <summary>
        /// Filled by the constructor, so it holds fifteen entries once construction finishes.
        /// </summary>
        public List<int> SearchList = new List<int>();
        /// <summary>
        /// Fifteen codes, the same count as SearchList, so any index valid in SearchList is valid
        /// here too.
        /// </summary>
        public List<string> SymbolList = new List<string> { "SN", "AN", "HP", "CO", "HP", "HL", "MR", "ET", "CT", "DM", "DT", "PT", "AT", "DF", "VF" };
        /// <summary>
        /// Also fifteen entries, so the same index range covers all three lists.
        /// </summary>
        public List<string> SymbolEqList = new List<string> { "=", "≠", "\uE098", "\uE097", "\uE099", "\uE098", "\uE099", "\uE098", "\uE099", "\uE098", "\uE099", "\uE097", "\uE097", "\uE097", "\uE097" };

        public const string nonbreakingspace = "\u00A0"; // NBSP is U+00A0

        public AED_SearchType()
        {
            // The order of these Add calls fixes each relation's index in SearchList. Moving one
            // shifts every later index relative to SymbolList and SymbolEqList.
            SearchList.Add(Synonyms);
            SearchList.Add(Antonym);
            SearchList.Add(Hypernym);
            SearchList.Add(Coord);
            SearchList.Add(Hyponym);
            SearchList.Add(Holonym);
            SearchList.Add(Meronym);
            SearchList.Add(Entailment);
            SearchList.Add(CauseTo);
            SearchList.Add(Domain);
            SearchList.Add(DomainTerms);
            SearchList.Add(Pertainyms);
            SearchList.Add(Attribute);
            SearchList.Add(DerivedForms);
            SearchList.Add(VerbFrames);
        }

    }

    //Create global objects to use in multiple classes

    //Use this class is the VerbFrames are displayed
    public class VerbFrames
    {
        public List<string> examples;
        public List<string> frames;
        public VerbFrames()
        {
            examples = new List<string>();
            frames = new List<string>();
        }
    }

    public class SynsetOutputData
    {
        public long file_offset;
        public string source_file;
        public string catword_result;
        public List<string> words;
        public string definition;
        public List<string> sample_sentences;
        public List<string> antonyms;
        public SynsetOutputData()
        {
            words = new List<string>();
            sample_sentences = new List<string>();
            antonyms = new List<string>();
        }  
    }

    public class ClassificationData
    {
        public int category_idx;
        public string category_str;
        public int word_type_idx;
        public string word_type_str;
        public List<string> words;

        public ClassificationData()
        {
            words = new List<string>();
        }
    
}

    public class TraceNomins
    {
        public SynsetOutputData trace_out_list;
        public int word_type_idx;
        public string word_type_str;
        public int related_sense_no;
        public List<string> word;

        public TraceNomins ()
        {
            // Created here so a TraceNomins always has a synset record to fill.
            trace_out_list = new SynsetOutputData();
            word = new List<string>();
        }
    }

    public class TraceAdjAnt
    {
        public List<SynsetOutputData> ant_out_list;
        /// <summary>
        /// Not set by the constructor, so it starts at zero.
        /// </summary>
        public int ant_type;

        public TraceAdjAnt()
        {
            ant_out_list = new List<SynsetOutputData>();
        }

    }

    public class FindInfo
    {
        public List<List<TracePtrs>> tracePtrsList;
        public List<List<TraceCoordns>> traceCoordnsList;
        public List<TraceAdjAnt> traceAdjAntList;
        public List<SynsetOutputData> printSnsList;
        public List<TraceNomins> traceNominsList;
        public List<ClassificationData> classificationList;
        public List<VerbFrames> verbFramesLists;
        /// <summary>
        /// off_cnt and offset are not set by the constructor, so both start at zero.
        /// </summary>
        public int off_cnt;
        public long offset;

        public FindInfo()
        {
            tracePtrsList = new List<List<TracePtrs>>();
            traceCoordnsList = new List<List<TraceCoordns>>();
            traceAdjAntList = new List<TraceAdjAnt>();
            printSnsList = new List<SynsetOutputData>();
            traceNominsList = new List<TraceNomins>();
            classificationList = new List<ClassificationData>();
            verbFramesLists = new List<VerbFrames>();
        }
    }

    // Class to hold information about search results located by trace_p()
    public class TracePtrs
    {
        public List<SynsetOutputData> synset_output_data;
        public List<int> depth;
        public string prefix;
        public TracePtrs()
        {
            synset_output_data = new List<SynsetOutputData>();
            depth = new List<int>();
            // Starts as an empty string rather than null, so string operations on it need no null
            // check.
            prefix = "";
        }
    }

    public class TraceCoordns
    {
        public List<TracePtrs> trace_ptrs;
        /// <summary>
        /// Unlike trace_ptrs, this is not created by the constructor, so it stays null until
        /// assigned.
        /// </summary>
        public SynsetOutputData synset_output_data;
        public int depth;

        public TraceCoordns()
        {
            trace_ptrs = new List<TracePtrs>();
        }
    }

    //============================================

    // Class to hold information about search results
    public class SearchResults
    {
        /// <summary>
        /// Pre-filled with WordNet.MAX_FORMS zeros, so a form's count can be set by index straight
        /// away. An index at or past MAX_FORMS throws ArgumentOutOfRangeException.
        /// </summary>
        public List<int> SenseCount = new List<int>(new int[WordNet.MAX_FORMS]);
        public List<int> OutSenseCount = new List<int>(new int[WordNet.MAX_FORMS]);
        public int numforms;
        public int printcnt;
        public string searchbuf;
        /// <summary>
        /// Stays null until a Synset is assigned.
        /// </summary>
        public Synset searchds;
    }
}
