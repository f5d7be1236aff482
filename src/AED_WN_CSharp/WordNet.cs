/*
 * Turns the results of lexical-database lookups into display text, and lists which lookups exist
 * for a word. Both do_search overloads call Search.findtheinfo and pick a formatter by search
 * code. One overload returns one compact string per sense, with entries joined by seperator. The
 * other builds a single block with "Sense n:" headings, then repeats the lookup for base forms
 * from morph.morphstr. do_is_defined walks the four parts of speech, reads the availability mask
 * from Search.is_defined, and printsearches turns each set bit into an option line through the
 * searchstr and optlist tables. The search-code constants serve as searchstr indexes and as mask
 * bit positions, so these must stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static AED_WN_CSharp.AED_SearchType;
using static wnglobal_stat.wnglobal;

namespace AED_WN_CSharp
{
    /// <summary>
    /// Holds the option tables, the numeric codes shared with the search code, and every formatter.
    /// All members are static.
    /// </summary>
    public static class WordNet
    {
        /// <summary>
        /// One row of optlist: an option string, the search code it selects, a part-of-speech code,
        /// a help-message index and a display label.
        /// </summary>
        public class OptList
        {
            public string option;
            public int search;
            public int pos;
            public int helpmsgidx;
            public string label;

            /// <summary>
            /// The help index is the fourth argument and the label the last, which differs from the
            /// field order above.
            /// </summary>
            public OptList(string opt, int sea, int p, int h, string l)
            {
                option = opt;
                search = sea;
                pos = p;
                label = l;
                helpmsgidx = h;
            }
        }

        /// <summary>
        /// One row per search code. template has {0} and {1} slots that printsearches fills with
        /// the part-of-speech character. A null or empty option means the search is never offered.
        /// helpstr is appended as the readable description.
        /// </summary>
        public class Searchstr
        {
            public string template;
            public string option;
            public string helpstr;
            public Searchstr(string t, string o, string h)
            {
                template = t;
                option = o;
                helpstr = h;
            }
        }

        /// <summary>
        /// Table that getopt scans. Search codes and parts of speech are the constants below, with
        /// ALL_POS for the overview.
        /// Negative codes such as -HYPERPTR for -hypen reach the same formatter as their positive code
        /// because do_search compares Math.Abs(search). getopt returns the first exact match, so
        /// only the first of two identical option strings would ever be found.
        /// </summary>
        public static readonly OptList[] optlist = {
            new OptList ("-synsa",  SIMPTR, ADJ, 0, "Similarity"),
            new OptList ("-antsa",  ANTPTR, ADJ, 1, "Antonyms"),
            new OptList ("-perta", PERTPTR, ADJ, 0, "Pertainyms"),
            new OptList ("-attra", ATTRIBUTE, ADJ, 2, "Attributes"),
            new OptList ("-domna", CLASSIFICATION, ADJ, 3, "Domain"),
            new OptList ("-domta", CLASS, ADJ, 4, "Domain Terms"),
            new OptList ("-famla", FREQ, ADJ, 5, "Familiarity"),
            new OptList ("-grepa", WNGREP, ADJ, 6, "Grep"),
            new OptList ("-synsn",  HYPERPTR, NOUN, 0, "Synonyms/Hypernyms (Ordered by Estimated Frequency)"),
            new OptList ("-antsn",  ANTPTR, NOUN, 2, "Antonyms"),
            new OptList ("-coorn", COORDS, NOUN, 3, "Coordinate Terms (sisters)"),
            new OptList ("-hypen",-HYPERPTR, NOUN, 4, "Synonyms/Hypernyms (Ordered by Estimated Frequency)"),
            new OptList ("-hypon", HYPOPTR, NOUN, 5, "Hyponyms"),
            new OptList ("-treen",-HYPOPTR, NOUN, 6, "Hyponyms"),
            new OptList ("-holon", HOLONYM, NOUN, 7, "Holonyms"),
            new OptList ("-sprtn", ISPARTPTR, NOUN, 7, "Part Holonyms"),
            new OptList ("-smemn", ISMEMBERPTR, NOUN, 7, "Member Holonyms"),
            new OptList ("-ssubn", ISSTUFFPTR, NOUN, 7, "Substance Holonyms"),
            new OptList ("-hholn",-HHOLONYM, NOUN, 8, "Holonyms"),
            new OptList ("-meron", MERONYM, NOUN, 9, "Meronyms"),
            new OptList ("-subsn", HASSTUFFPTR, NOUN, 9, "Substance Meronyms"),
            new OptList ("-partn", HASPARTPTR, NOUN, 9, "Part Meronyms"),
            new OptList ("-membn",  HASMEMBERPTR, NOUN, 9, "Member Meronyms"),
            new OptList ("-hmern",-HMERONYM, NOUN, 10, "Meronyms"),
            new OptList ("-nomnn", DERIVATION, NOUN, 11, "Derived Forms"),
            new OptList ("-derin", DERIVATION, NOUN, 11, "Derived Forms"),
            new OptList ("-domnn", CLASSIFICATION, NOUN, 13, "Domain"),
            new OptList ("-domtn", CLASS, NOUN, 14, "Domain Terms"),
            new OptList ("-attrn", ATTRIBUTE, NOUN, 12, "Attributes"),
            new OptList ("-famln", FREQ, NOUN, 15, "Familiarity"),
            new OptList ("-grepn", WNGREP, NOUN, 16, "Grep"),
            new OptList ("-synsv",  HYPERPTR, VERB, 0, "Synonyms/Hypernyms (Ordered by Estimated Frequency)"),
            new OptList ("-simsv", RELATIVES, VERB, 1, "Synonyms (Grouped by Similarity of Meaning)"),
            new OptList ("-antsv", ANTPTR, VERB, 2, "Antonyms"),
            new OptList ("-coorv", COORDS, VERB, 3, "Coordinate Terms (sisters)"),
            new OptList ("-hypev",-HYPERPTR, VERB, 4, "Synonyms/Hypernyms (Ordered by Estimated Frequency)"),
            new OptList ("-hypov", HYPOPTR, VERB, 5, "Troponyms (hyponyms)"),
            new OptList ("-treev", -HYPOPTR, VERB, 5, "Troponyms (hyponyms)"),
            new OptList ("-tropv", -HYPOPTR, VERB, 5, "Troponyms (hyponyms)"),
            new OptList ("-entav", ENTAILPTR, VERB, 6, "Entailment"),
            new OptList ("-causv",CAUSETO, VERB, 7, "'Cause To'"),
            new OptList ("-nomnv",DERIVATION, VERB, 8, "Derived Forms"),
            new OptList ("-deriv",DERIVATION, VERB, 8, "Derived Forms"),
            new OptList ("-domnv",CLASSIFICATION, VERB, 10, "Domain"),
            new OptList ("-domtv",CLASS, VERB, 11, "Domain Terms"),
            new OptList ("-framv",FRAMES, VERB, 9, "Sample Sentences"),
            new OptList ("-famlv",FREQ, VERB, 12, "Familiarity"),
            new OptList ("-grepv",WNGREP, VERB, 13, "Grep"),
            new OptList ("-synsr",SYNS, ADV, 0, "Synonyms"),
            new OptList ("-antsr", ANTPTR, ADV, 1, "Antonyms"),
            new OptList ("-pertr",PERTPTR, ADV, 0, "Pertainyms"),
            new OptList ("-domnr",CLASSIFICATION, ADV, 2, "Domain"),
            new OptList ("-domtr",CLASS, ADV, 3, "Domain Terms"),
            new OptList ("-famlr",FREQ, ADV, 4, "Familiarity"),
            new OptList ("-grepr",WNGREP, ADV, 5, "Grep"),
            new OptList ("-over",OVERVIEW, ALL_POS, -1, "Overview"),
        };


        /// <summary>
        /// Indexed directly by search code, so row n must describe constant n. The 32 rows run from
        /// 0 to OVERVIEW (31). Rows with a null option (0, PPLPTR, SEEALSOPTR, VERBGROUP, SYNS) are
        /// skipped by printsearches and available_search. HYPOPTR's template has two slots, and
        /// printsearches passes the same part character to both.
        /// </summary>
        public static readonly Searchstr[] searchstr = {

	/* none           */  new Searchstr (null, null, null),
	/* ANTPTR         */  new Searchstr ("-ants{0}", "-ants{n|v|a|r}", "\t\tAntonyms"),
	/* HYPERPTR       */  new Searchstr ("-hype{0}", "-hype{n|v}", "\t\tHypernyms"),
	/* HYPOPTR        */  new Searchstr ("-hypo{0}, -tree{1}", "-hypo{n|v}, -tree{n|v}", "\tHyponyms & Hyponym Tree"),
	/* ENTAILPTR      */  new Searchstr ("-enta{0}", "-entav\t", "\t\tVerb Entailment"),
	/* SIMPTR         */  new Searchstr ("-syns{0}", "-syns{n|v|a|r}", "\t\tSynonyms (ordered by estimated frequency)"),
	/* ISMEMBERPTR    */ new Searchstr ("-smem{0}", "-smemn\t", "\t\tMember of Holonyms"),
	/* ISSTUFFPTR     */ new Searchstr ("-ssub{0}", "-ssubn\t", "\t\tSubstance of Holonyms"),
	/* ISPARTPTR      */ new Searchstr ("-sprt{0}", "-sprtn\t", "\t\tPart of Holonyms"),
	/* HASMEMBERPTR   */ new Searchstr ("-memb{0}", "-membn\t", "\t\tHas Member Meronyms"),
	/* HASSTUFFPTR    */ new Searchstr ("-subs{0}", "-subsn\t", "\t\tHas Substance Meronyms"),
	/* HASPARTPTR     */ new Searchstr ("-part{0}", "-partn\t", "\t\tHas Part Meronyms"),
	/* MERONYM        */ new Searchstr ("-mero{0}", "-meron\t", "\t\tAll Meronyms"),
	/* HOLONYM        */ new Searchstr ("-holo{0}", "-holon\t", "\t\tAll Holonyms"),
	/* CAUSETO        */ new Searchstr ("-caus{0}", "-causv\t", "\t\tCause to"),
	/* PPLPTR         */ new Searchstr (null, null, null),
	/* SEEALSOPTR     */ new Searchstr (null, null, null),
	/* PERTPTR        */ new Searchstr ("-pert{0}", "-pert{a|r}", "\t\tPertainyms"),
	/* ATTRIBUTE      */ new Searchstr ("-attr{0}", "-attr{n|a}", "\t\tAttributes"),
	/* VERBGROUP      */ new Searchstr (null, null, null),
	/* DERIVATION     */  new Searchstr ("-deri{0}", "-deri{n|v}", "\t\tDerived Forms"),
	/* CLASSIFICATION */  new Searchstr ("-domn{0}", "-domn{n|v|a|r}", "\t\tDomain"),
	/* CLASS          */  new Searchstr ("-domt{0}", "-domt{n|v|a|r}", "\t\tDomain Terms"),
	/* SYNS           */  new Searchstr (null, null, null),
	/* FREQ           */  new Searchstr ("-faml{0}", "-faml{n|v|a|r}", "\t\tFamiliarity & Polysemy Count"),
	/* FRAMES         */  new Searchstr ("-fram{0}", "-framv\t", "\t\tVerb Frames"),
	/* COORDS         */  new Searchstr ("-coor{0}", "-coor{n|v}", "\t\tCoordinate Terms (sisters)"),
	/* RELATIVES      */  new Searchstr ("-sims{0}", "-simsv\t", "\t\tSynonyms (grouped by similarity of meaning)"),
	/* HMERONYM       */  new Searchstr ("-hmer{0}", "-hmern\t", "\t\tHierarchical Meronyms"),
	/* HHOLONYM       */  new Searchstr ("-hhol{0}", "-hholn\t", "\t\tHierarchical Holonyms"),
	/* WNGREP         */ new Searchstr ("-grep{0}", "-grep{n|v|a|r}", "\t\tList of Compound Words"),
	/* OVERVIEW       */ new Searchstr ("-over", "-over\t", "\t\tOverview of Senses"),
};

        /// <summary>
        /// File-name fragments, each with a leading slash. DATAFILE and INDEXFILE end in a dot, so
        /// a suffix is expected after them.
        /// </summary>
        public const string DICTDIR = "/dict";
        public const string DATAFILE = "/data.";
        public const string INDEXFILE = "/index.";
        public const string SENSEIDXFILE = "/index.sense";
        public const string KEYIDXFILE = "/index.key";
        public const string REVKEYIDXFILE = "/index.key.rev";
        public const string VRBSENTFILE = "/sents.vrb";
        public const string VRBIDXFILE = "/sentidx.vrb";
        public const string CNTLISTFILE = "/cntlist.rev";
        public const long SEARCHBUF = 204800L;
        public const int LINEBUF = 15360;
        public const int SMLINEBUF = 3072;
        public const int WORDBUF = 256;
        public const int ALLSENSES = 0;
        public const int MAXID = 15;
        public const int MAXDEPTH = 20;
        public const int MAXSENSE = 75;
        public const int MAX_FORMS = 5;
        public const int MAXFNUM = 44;

        /// <summary>
        /// Pointer type codes 1 to 22 (LASTTYPE). Each is also a row index into searchstr and the
        /// bit position that BitMask tests in the availability mask.
        /// </summary>
        public const int ANTPTR = 1;
        public const int HYPERPTR = 2;
        public const int HYPOPTR = 3;
        public const int ENTAILPTR = 4;
        public const int SIMPTR = 5;
        public const int ISMEMBERPTR = 6;
        public const int ISSTUFFPTR = 7;
        public const int ISPARTPTR = 8;
        public const int HASMEMBERPTR = 9;
        public const int HASSTUFFPTR = 10;
        public const int HASPARTPTR = 11;
        public const int MERONYM = 12;
        public const int HOLONYM = 13;
        public const int CAUSETO = 14;
        public const int PPLPTR = 15;
        public const int SEEALSOPTR = 16;
        public const int PERTPTR = 17;
        public const int ATTRIBUTE = 18;
        public const int VERBGROUP = 19;
        public const int DERIVATION = 20;
        public const int CLASSIFICATION = 21;
        public const int CLASS = 22;
        public const int LASTTYPE = 22;
        /// <summary>
        /// Codes 23 to 31 name searches beyond the single pointer types. They continue the same
        /// numbering, so searchstr rows and mask bits cover them too.
        /// </summary>
        public const int SYNS = 23;
        public const int FREQ = 24;
        public const int FRAMES = 25;
        public const int COORDS = 26;
        public const int RELATIVES = 27;
        public const int HMERONYM = 28;
        public const int HHOLONYM = 29;
        public const int WNGREP = 30;
        public const int OVERVIEW = 31;

        /* MAXSEARCH = OVERVIEW */
        public const int MAXSEARCH = 31;

        /// <summary>
        /// The category, usage and regional variants sit at 32-34 and 35-37, above MAXSEARCH, so
        /// printsearches, which stops at MAXSEARCH, never tests them.
        /// </summary>
        public const int CLASSIF_START = 32;
        public const int CLASSIF_CATEGORY = 32;
        public const int CLASSIF_USAGE = 33;
        public const int CLASSIF_REGIONAL = 34;
        public const int CLASSIF_END = 34;


        public const int CLASS_START = 35;
        public const int CLASS_CATEGORY = 35;
        public const int CLASS_USAGE = 36;
        public const int CLASS_REGIONAL = 37;
        public const int CLASS_END = 37;


        public const int INSTANCE = 38;
        public const int INSTANCES = 39;


        public const int MAXPTR = 39;

        public const int NUMPARTS = 4;

        public const int NUMFRAMES = 35;


        /// <summary>
        /// Part-of-speech codes. Values 1 to 4 are the ones do_is_defined loops over and the pos
        /// values used in optlist. SATELLITE and ADJSAT share the code 5.
        /// </summary>
        public const int NOUN = 1;
        public const int VERB = 2;
        public const int ADJ = 3;
        public const int ADV = 4;
        public const int SATELLITE = 5;
        public const int ADJSAT = 5;
     
        public const int ALL_POS = 0;


        public const int PADJ = 1;
        public const int NPADJ = 2;
        public const int IPADJ = 3;
        public const int UNKNOWN_MARKER = 0;
        public const int ATTRIBUTIVE = 2;
        public const int PREDICATIVE = 1;
        public const int IMMED_POSTNOMINAL = 3;

        /// <summary>
        /// Three-character separator placed between entries in the compact output. Trailing copies
        /// are stripped by comparing the last seperator.Length characters. Several checks also
        /// compare against the literal length 3, so a separator of another length would change what
        /// they match.
        /// </summary>
        private const string seperator = " ╷ ";


        //Methods :
        public static string ToRoman(int number)
        {
            // The accepted range is 0 to 3999. A value of 0 returns the empty string, which is the
            // base case that ends the recursion.
            if ((number < 0) || (number > 3999))
            {
                throw new ArgumentOutOfRangeException("insert value betwheen 1 and 3999");
            }
            if (number < 1) return string.Empty;
            // Each step emits the largest numeral that fits and recurses on the remainder. For
            // example, 14 gives X, then IV for the remaining 4, yielding XIV. Callers lowercase
            // the result for labels such as "ii) ".
            if (number >= 1000) return "M" + ToRoman(number - 1000);
            if (number >= 900) return "CM" + ToRoman(number - 900);
            if (number >= 500) return "D" + ToRoman(number - 500);
            if (number >= 400) return "CD" + ToRoman(number - 400);
            if (number >= 100) return "C" + ToRoman(number - 100);
            if (number >= 90) return "XC" + ToRoman(number - 90);
            if (number >= 50) return "L" + ToRoman(number - 50);
            if (number >= 40) return "XL" + ToRoman(number - 40);
            if (number >= 10) return "X" + ToRoman(number - 10);
            if (number >= 9) return "IX" + ToRoman(number - 9);
            if (number >= 5) return "V" + ToRoman(number - 5);
            if (number >= 4) return "IV" + ToRoman(number - 4);
            if (number >= 1) return "I" + ToRoman(number - 1);
            throw new ArgumentOutOfRangeException("something bad happened");
        }

        public static uint BitMask(int n)
        {
            // Shifts an unsigned 32-bit one, so codes 1 to 31 map to distinct bits; BitMask(5) is
            // 32. The result widens to ulong when it is masked against the value from
            // Search.is_defined.
            return 1U << n;
        }

        /// <summary>
        /// Builds one string per sense listing coordinate terms. When traceCoordnsList[j] holds
        /// several groups, each group gets a lowercase Roman label and ends with a newline. Inside
        /// a group, each synset's words are comma-joined and followed by seperator.
        /// </summary>
        private static List<string> output_coord_list(List<FindInfo> info)
        {
            List<string> finalList = new List<string>();
            for(int i = 0; i < info.Count(); ++i)
            {
                string line = "";
                string finalLine = "";
                for (int j = 0; j < info[i].traceCoordnsList.Count(); ++j)
                {
                    for(int k = 0; k < info[i].traceCoordnsList[j].Count(); ++k)
                    {
                        if (info[i].traceCoordnsList[j].Count() > 1)
                            line += ToRoman(k + 1).ToLower() + ") ";
                        for(int l = 0; l < info[i].traceCoordnsList[j][k].trace_ptrs.Count(); ++l)
                        {
                            for(int m = 0; m < info[i].traceCoordnsList[j][k].trace_ptrs[l].synset_output_data.Count(); ++m)
                            {
                                SynsetOutputData temp = info[i].traceCoordnsList[j][k].trace_ptrs[l].synset_output_data[m];
                                // Synsets at the sense's own file offset go to finalLine instead
                                // of line. This keeps the looked-up sense out of its own list of
                                // sister terms.
                                if (info[i].offset == temp.file_offset)
                                {
                                    for (int s = 0; s < temp.words.Count(); ++s)
                                    {
                                        if (s > 0)
                                            finalLine += ", ";
                                        finalLine += temp.words[s];
                                    }
                                }
                                else
                                {
                                    for(int s = 0; s < temp.words.Count(); ++s)
                                    {
                                        if (s > 0)
                                            line += ", ";
                                        line += info[i].traceCoordnsList[j][k].trace_ptrs[l].synset_output_data[m].words[s];
                                    }
                                    line += seperator;
                                }                              
                            }                          
                        }
                        if (info[i].traceCoordnsList[j].Count() > 1)
                        {
                            if(k < info[i].traceCoordnsList[j].Count() - 1)
                            {
                                // A length of 3 here means line holds only the label "i) " with
                                // nothing after it, so it is dropped instead of leaving an empty
                                // numbered line.
                                if(line.Length == 3)
                                {
                                    line = "";
                                }
                                else
                                {
                                    line += "\n";
                                }
                            }
                        }
                    }                 
                }
                // Applies the same rule once all groups are done: a line holding only a bare
                // three-character label becomes empty.
                if (line.Length == 3)
                    line = "";
                // Splitting on newlines lets each group lose its own trailing seperator. For
                // example, "i) a, b ╷ \nii) c ╷ " becomes "i) a, b" and "ii) c", rejoined with a
                // newline. do_search trims only the end of the whole string.
                string[] linearray = line.Split('\n');
                for(int e = 0; e < linearray.Count(); ++e)
                {
                    if(linearray[e].Length >  seperator.Length)
                        if (linearray[e].Substring(linearray[e].Length - seperator.Length) == seperator)
                            linearray[e] = linearray[e].Substring(0, linearray[e].Length - seperator.Length);
                }
                line = "";
                for(int e = 0; e < linearray.Count(); ++e)
                {
                    if (e > 0)
                        line += "\n";
                    line += linearray[e];
                }
                finalList.Add(line);
            }
            return finalList;
        }

        /// <summary>
        /// Compact adjective antonyms. For ant_type 2, only the antonym words are written,
        /// comma-joined. For other types, the first head word is written, then a colon, then each
        /// antonym separated by seperator, as in "wet: dry ╷ arid". That branch needs at least one
        /// head word. Every ant_out_list entry after the first starts with seperator.
        /// </summary>
        private static string output_ant_adj_single_line(FindInfo info)
        {
            string final = "";
            for(int i = 0; i < info.traceAdjAntList.Count(); ++i)
            {
                TraceAdjAnt temp = info.traceAdjAntList[i];
                for(int j = 0; j < temp.ant_out_list.Count(); ++j)
                {
                    if(j > 0)
                        final += seperator;
                    if(temp.ant_type == 2)
                    {
                        for(int k = 0; k < temp.ant_out_list[j].antonyms.Count(); ++k)
                        {
                            if (k > 0)
                                final += ", ";
                            final += temp.ant_out_list[j].antonyms[k];
                        }
                    }
                    else
                    {
                        final += temp.ant_out_list[j].words[0] + ": ";
                        for (int k = 0; k < temp.ant_out_list[j].antonyms.Count(); ++k)
                        {
                            if (k > 0)
                                final += seperator;
                            final += temp.ant_out_list[j].antonyms[k];
                        }
                    }
                }
            }
            return final;
        }


        /// <summary>
        /// Adjectives keep their antonyms in traceAdjAntList and use the adjective formatter; every
        /// other part of speech is read from tracePtrsList.
        /// </summary>
        private static List<string> output_ant_list(List<FindInfo> info, int word_type)
        {
            List<string> finalList = new List<string>();
            for(int i = 0; i < info.Count(); ++i)
            {
                string temp = "";
                if(word_type == ADJ)
                    temp += output_ant_adj_single_line(info[i]);
                else                  
                    temp += output_ant_other_single_line(info[i]);            
                finalList.Add(temp);
            }
            return finalList;
        }

        /// <summary>
        /// Writes only the antonym words of each synset, not the synset's own words. Antonyms are
        /// comma-joined within a synset, and synsets of the same trace entry are separated by
        /// seperator.
        /// </summary>
        private static string output_ant_other_single_line(FindInfo findInfo)
        {
            string final = "";
            for (int i = 0; i < findInfo.tracePtrsList.Count(); ++i)
            {
                for (int j = 0; j < findInfo.tracePtrsList[i].Count(); ++j)
                {
                    for (int k = 0; k < findInfo.tracePtrsList[i][j].synset_output_data.Count(); ++k)
                    {
                        if (k > 0)                          
                            final += seperator;
                        for(int m = 0; m < findInfo.tracePtrsList[i][j].synset_output_data[k].antonyms.Count(); ++m)
                        {
                            if(m > 0)
                                final += ", ";
                            final += findInfo.tracePtrsList[i][j].synset_output_data[k].antonyms[m];
                        }
                    }
                }
            }
            return final;
        }

        /// <summary>
        /// Comma-joins the words of each synset and follows each synset with seperator, for every
        /// trace of the sense. The last separator is removed later by do_search.
        /// </summary>
        private static List<string> output_synonym_list(List<FindInfo> info, int pos)
        {
            List<string> finalList = new List<string>();
            for (int i = 0; i < info.Count(); ++i)
            {
                string synonyms = "";
                for (int j = 0; j < info[i].tracePtrsList.Count(); ++j)
                {
                    int k = 0;
                    // For adverbs, the first entry of each trace is skipped as well.
                    if (pos == ADV)
                    {
                        k = 1;
                    }
                    for (; k < info[i].tracePtrsList[j].Count(); ++k)
                    {
                        // p starts at 1, so the first synset_output_data element of every trace
                        // entry is never written.
                        for (int p = 1; p < info[i].tracePtrsList[j][k].synset_output_data.Count(); ++p)
                        {
                            for(int l = 0; l < info[i].tracePtrsList[j][k].synset_output_data[p].words.Count(); ++l)
                            {
                                if(l > 0)
                                {
                                    synonyms += ", ";
                                }
                                synonyms += info[i].tracePtrsList[j][k].synset_output_data[p].words[l];
                            }
                            synonyms += seperator;
                        }
                    }
                }
                finalList.Add(synonyms);
            }

            return finalList;
        }

        /// <summary>
        /// Generic compact formatter. Only trace entries whose depth list holds one value per
        /// synset are written; entries where the two counts differ are skipped. search receives
        /// the absolute search code from do_search.
        /// </summary>
        private static List<string> output_other_list(List<FindInfo> info, int search)
        {
            List<string> finalList = new List<string>();
            for (int i = 0; i < info.Count(); ++i)
            {
                string result = "";
                for (int j = 0; j < info[i].tracePtrsList.Count; ++j)
                {
                    for (int k = 0; k < info[i].tracePtrsList[j].Count; ++k)
                    {
                        if(info[i].tracePtrsList[j][k].depth.Count() == info[i].tracePtrsList[j][k].synset_output_data.Count())
                        {
                            for(int p = 0; p < info[i].tracePtrsList[j][k].synset_output_data.Count(); ++p)
                            {
                                for(int l = 0; l < info[i].tracePtrsList[j][k].synset_output_data[p].words.Count(); ++l)
                                {
                                    if (l > 0)
                                        result += ", ";
                                    result += info[i].tracePtrsList[j][k].synset_output_data[p].words[l];
                                }
                                // A search equal to HYPERPTR ends each synset with " < ". Any
                                // other value uses seperator, which do_search trims from the end.
                                if(search == HYPERPTR)
                                {
                                    result += " < ";
                                }
                                else
                                {
                                    result += seperator;
                                }
                            }
                        }
                    }
                }
                finalList.Add(result);
            }
            return finalList;
        }

        /// <summary>
        /// Writes one segment per related entry with a nonzero word_type_idx. For example, words
        /// ["run"], type "noun" and sense 3 give "run (noun 3)  ╷ ". After do_search trims the
        /// final seperator, the string ends in "run (noun 3) ", keeping the space written before
        /// it.
        /// </summary>
        private static List<string> output_derived_list(List<FindInfo> info)
        {
            List<string> finalList = new List<string>();
            for (int i = 0; i < info.Count(); ++i)
            {
                string temp = "";
                for (int j = 0; j < info[i].traceNominsList.Count(); ++j)
                {
                    if (info[i].traceNominsList[j].word_type_idx != 0)
                    {
                        string wordAndSense = "";
                        for (int k = 0; k < info[i].traceNominsList[j].word.Count(); ++k)
                        {
                            if (k > 0)
                                wordAndSense += ", ";
                            wordAndSense += info[i].traceNominsList[j].word[k];
                        }
                        temp += wordAndSense + " (" + info[i].traceNominsList[j].word_type_str + " " + 
                            info[i].traceNominsList[j].related_sense_no + ") " + seperator;
                    }
                }
                finalList.Add(temp);
            }   
            return finalList;
        }

        /// <summary>
        /// Writes only the first synset of each trace entry, and synset_output_data must have at
        /// least one element. Entries within a trace are separated by seperator. A trace that
        /// produces no text adds nothing, so empty traces leave no doubled separators.
        /// </summary>
        private static List<string> output_meronym_list(List<FindInfo> info)
        {
            List<string> finalList = new List<string>();
            for (int i = 0; i < info.Count(); ++i)
            {
                string line = "";
                for (int j = 0; j < info[i].tracePtrsList.Count(); ++j)
                {
                    string localString = "";
                    for (int k = 0; k < info[i].tracePtrsList[j].Count(); ++k)
                    {
                        if(k > 0)
                            localString += seperator;
                        SynsetOutputData temp = info[i].tracePtrsList[j][k].synset_output_data[0];
                        for(int s = 0; s < temp.words.Count(); ++s)
                        {
                            if (s > 0)
                                localString += ", ";
                            localString += temp.words[s];
                        }
                    }
                    if(localString.Length > 0)
                        line += localString + seperator;
                }
                finalList.Add(line);
            }
            return finalList;
        }

        /// <summary>
        /// Skips the first entry of each trace and chains the rest with a "&gt;" placed between two
        /// nonbreakingspace values. Several synsets within one entry are separated by seperator.
        /// The skipped entry is the one that output_pertainyms prints as the prefixed heading.
        /// </summary>
        private static List<string> output_pertainyms_list(List<FindInfo> info)
        {
            List<string> finalList = new List<string>();
            for (int i = 0; i < info.Count(); ++i)
            {
                string line = "";
                for (int j = 0; j < info[i].tracePtrsList.Count(); ++j)
                {
                    if(info[i].tracePtrsList[j].Count() > 0)
                    {
                        for (int k = 1; k < info[i].tracePtrsList[j].Count(); ++k)
                        {
                            if (k > 1)
                                line = line + nonbreakingspace + ">" + nonbreakingspace;
                            for(int s = 0; s < info[i].tracePtrsList[j][k].synset_output_data.Count(); ++s)
                            {
                                if (s > 0)
                                    line += seperator;
                                for(int d = 0; d < info[i].tracePtrsList[j][k].synset_output_data[s].words.Count(); ++d)
                                {
                                    if (d > 0)
                                        line += ", ";
                                    line += info[i].tracePtrsList[j][k].synset_output_data[s].words[d];
                                }
                            }
                        }
                    }
                }
                finalList.Add(line);
            }
            return finalList;
        }

        /// <summary>
        /// For each sense, each VerbFrames contributes its example sentences if it has any, and its
        /// frame strings only when it has none, one per line.
        /// </summary>
        private static List<string> output_frames_list(List<FindInfo> info)
        {
            List<string> finalList = new List<string>();
            for (int i = 0; i < info.Count(); ++i)
            {
                string temp = "";
                for (int j = 0; j < info[i].verbFramesLists.Count(); ++j)
                {
                    VerbFrames currentFrame = info[i].verbFramesLists[j];
                    if(currentFrame.examples.Count() > 0)
                    {
                        for (int k = 0; k < currentFrame.examples.Count(); ++k)
                        {
                            if (k > 0)
                                temp += "\n";
                            temp += currentFrame.examples[k];
                        }
                    }
                    else if(currentFrame.frames.Count() > 0)
                    {
                        for (int k = 0; k < currentFrame.frames.Count(); ++k)
                        {
                            if (k > 0)
                                temp += "\n";
                            temp += currentFrame.frames[k];
                        }
                    }
                }
                finalList.Add(temp);
            }
            return finalList;
        }

        /// <summary>
        /// Groups with no words are skipped. numWordsInCurrentLine counts the groups already
        /// written, so seperator goes only between groups and never before the first.
        /// </summary>
        private static List<string> output_classification_list(List<FindInfo> info)
        {
            List<string> finalList = new List<string>();
            for (int i = 0; i < info.Count(); ++i)
            {
                string line = "";
                int numWordsInCurrentLine = 0;
                for (int j = 0; j < info[i].classificationList.Count(); ++j)
                {
                    if (info[i].classificationList[j].words.Count() != 0)
                    {
                        if(numWordsInCurrentLine > 0)
                            line += seperator;
                        ClassificationData currentClassification = info[i].classificationList[j];
                        for(int k = 0; k < currentClassification.words.Count(); ++k)
                        {
                            if (k > 0)
                                line += ", ";
                            line += currentClassification.words[k];
                        }
                        numWordsInCurrentLine++;
                    }
                }
                finalList.Add(line);
            }
            return finalList;
        }

            /// <summary>
            /// Verbose coordinate-term text. Each sense gets a "Sense n:" heading. Each coordinate
            /// entry then gets a "&gt;" line with its synset's words, followed by one "   -&gt;"
            /// line per trace pointer. On the coordinate entry, synset_output_data is a single
            /// object; on a trace pointer, it is a list.
            /// </summary>
            private static string output_coord(List<FindInfo> info)
        {
            string final = "";
            for(int i = 0; i < info.Count(); ++i)
            {
                final += "Sense " + (i + 1) + ":\n";
                for(int j = 0; j < info[i].traceCoordnsList.Count(); ++j)
                {
                    for(int k = 0; k < info[i].traceCoordnsList[j].Count(); ++k)
                    {
                        final += ">";
                        for(int index = 0; index < info[i].traceCoordnsList[j][k].synset_output_data.words.Count(); ++index)
                        {
                            if (index > 0)
                                final += ",";
                            final += info[i].traceCoordnsList[j][k].synset_output_data.words[index];
                        }
                        for(int l = 0; l < info[i].traceCoordnsList[j][k].trace_ptrs.Count(); ++l)
                        {
                            final += "\n   ->";
                            for(int v = 0; v < info[i].traceCoordnsList[j][k].trace_ptrs[l].synset_output_data.Count(); ++v)
                            {
                                for(int r = 0; r < info[i].traceCoordnsList[j][k].trace_ptrs[l].synset_output_data[v].words.Count(); ++r)
                                {
                                    if (r > 0)
                                        final += ",";
                                    final += info[i].traceCoordnsList[j][k].trace_ptrs[l].synset_output_data[v].words[r];
                                }
                            }
                        }
                   }
                    final += "\n";
                }
                final += "\n";
            }
            return final;
        }

        /// <summary>
        /// For ant_type 2, writes "Indirect via w1,w2", then an indented "=&gt;" line listing the
        /// antonyms. For other types, writes the first head word, then one "    =&gt;" line per
        /// antonym. A blank line closes each TraceAdjAnt.
        /// </summary>
        private static string output_ant_adj(FindInfo info)
        {
            string final = "";
            for(int i = 0; i < info.traceAdjAntList.Count(); ++i)
            {
                TraceAdjAnt temp = info.traceAdjAntList[i];
                for(int j = 0; j < temp.ant_out_list.Count(); ++j)
                {
                    if(temp.ant_type == 2)
                    {
                        final += "Indirect via ";
                        for(int k = 0; k < temp.ant_out_list[j].words.Count(); ++k)
                        {
                            if (k > 0)
                                final += ",";
                            final += temp.ant_out_list[j].words[k];
                        }
                        final += "\n    =>";
                        for(int k = 0; k < temp.ant_out_list[j].antonyms.Count(); ++k)
                        {
                            if (k > 0)
                                final += ", ";
                            final += temp.ant_out_list[j].antonyms[k];
                        }
                        final += "\n";
                    }
                    else
                    {
                        final += temp.ant_out_list[j].words[0];
                        for(int k = 0; k < temp.ant_out_list[j].antonyms.Count(); ++k)
                        {
                            final += "\n    =>" + temp.ant_out_list[j].antonyms[k];
                        }
                        final += "\n";
                    }
                }
                final += "\n";
            }
            return final;
        }

        /// <summary>
        /// Prefixes every sense with "Sense n: ", numbered from 1 in list order, even when the
        /// sense has no antonyms. It dispatches on ADJ the same way output_ant_list does.
        /// </summary>
        private static string output_ant(List<FindInfo> info, int word_type)
        {
            string final = "";
            for(int i = 0; i < info.Count(); ++i)
            {
                final += "Sense " + (i + 1) + ": ";
                if (word_type == ADJ)
                    final += output_ant_adj(info[i]);
                else
                    final += output_ant_other(info[i]);
                final += "\n";
            }
            return final;
        }

        /// <summary>
        /// Each synset yields "Antonym of" plus its words on one line, then its antonyms
        /// comma-joined on the next line.
        /// </summary>
        private static string output_ant_other(FindInfo findInfo)
        {
            string final = "";
            for (int i = 0; i < findInfo.tracePtrsList.Count(); ++i)
            {
                for (int j = 0; j < findInfo.tracePtrsList[i].Count(); ++j)
                {
                    for (int k = 0; k < findInfo.tracePtrsList[i][j].synset_output_data.Count(); ++k)
                    {
                        final += "Antonym of ";
                        for (int m = 0; m < findInfo.tracePtrsList[i][j].synset_output_data[k].words.Count(); ++m)
                        {
                            if (m > 0)
                                final += ", ";
                            final += findInfo.tracePtrsList[i][j].synset_output_data[k].words[m];
                        }
                        final += "\n";
                        for(int p = 0; p < findInfo.tracePtrsList[i][j].synset_output_data[k].antonyms.Count(); ++p)
                        {
                            if(p > 0)
                                final += ", ";
                            final += findInfo.tracePtrsList[i][j].synset_output_data[k].antonyms[p];
                        }
                        final += "\n";
                    }
                }
            }
            return final;
        }

        /// <summary>
        /// Each qualifying trace entry (one depth value per synset) starts on a new line. Each
        /// synset is written as its depth, a colon, two spaces per depth level, "&gt;" and its
        /// words. For example, depth 2 gives "2:     &gt;animal".
        /// </summary>
        private static string output_other(List<FindInfo> info)
        {
            string final = "";
            for(int i = 0; i < info.Count(); ++i)
            {
                final += "Sense " + (i + 1) + ": ";
                for (int j = 0; j < info[i].tracePtrsList.Count; ++j)
                {
                    for (int k = 0; k < info[i].tracePtrsList[j].Count; ++k)
                    {
                        if (info[i].tracePtrsList[j][k].depth.Count() == info[i].tracePtrsList[j][k].synset_output_data.Count())
                        {
                            final += "\n";
                            for (int m = 0; m < info[i].tracePtrsList[j][k].synset_output_data.Count(); ++m)
                            {
                                final += info[i].tracePtrsList[j][k].depth[m] + ": ";
                                for(int v = 0; v < info[i].tracePtrsList[j][k].depth[m]; ++v)
                                {
                                    final += "  ";
                                }
                                final += ">";
                                for(int r = 0; r < info[i].tracePtrsList[j][k].synset_output_data[m].words.Count(); ++r)
                                {
                                    if (r > 0)
                                        final += ", ";
                                    final += info[i].tracePtrsList[j][k].synset_output_data[m].words[r];
                                }
                            }
                        }
                    }
                }
                final += "\n";
            }
            return final;
        }

        /// <summary>
        /// Verbose derived forms: "Related to (type) words #sense", then an indented "=&gt;" line
        /// with the words of trace_out_list. Entries with word_type_idx 0 are skipped, as in
        /// output_derived_list.
        /// </summary>
        private static string output_derived(List<FindInfo> info)
        {
            string final = "";
            for(int i = 0; i < info.Count(); ++i)
            {
                final += "Sense " + (i + 1) + ": \n";
                for(int j = 0; j < info[i].traceNominsList.Count(); ++j)
                {
                    if (info[i].traceNominsList[j].word_type_idx != 0)
                    {
                        final += "Related to (" + info[i].traceNominsList[j].word_type_str + ") ";
                        string words = "";
                        for (int k = 0; k < info[i].traceNominsList[j].word.Count(); ++k)
                        {
                            if(k > 0)
                            {
                                words += ", ";
                            }
                            words += info[i].traceNominsList[j].word[k];
                        }
                        final += words + " #" + info[i].traceNominsList[j].related_sense_no + "\n    =>";
                        for(int k = 0; k < info[i].traceNominsList[j].trace_out_list.words.Count(); ++k)
                        {
                            if (k > 0)
                                final += ", ";
                            final += info[i].traceNominsList[j].trace_out_list.words[k];
                        }
                        final += "\n";
                    }
                }
                final += "\n";
            }
            return final;
        }

        /// <summary>
        /// Compact entry point: returns one string per sense from Search.findtheinfo, formatted by
        /// search code. Unlike the other overload, it neither replaces spaces with underscores nor
        /// looks up base forms.
        /// </summary>
        public static List<string> do_search(string searchword, int pos, int search, int whichsense, string label)
        {
            List<FindInfo> findInfo = Search.findtheinfo(searchword, pos, search, whichsense);
            List<string> final;
            // Exact code matches are checked first. The Math.Abs checks further down handle
            // negative option codes such as -2 from -hypen, sending them to the same formatter as
            // the positive code.
            if (search == COORDS)
            {
                final = output_coord_list(findInfo);
            }
            else if (search == ANTPTR)
            {
                final = output_ant_list(findInfo, pos);
            }
            else if (search == DERIVATION)
            {
                final = output_derived_list(findInfo);
            }
            else if (search == CLASS || search == CLASSIFICATION)
            {
                final = output_classification_list(findInfo);
            }
            else if (search == FRAMES)
            {
                final = output_frames_list(findInfo);
            }
            else if (search == PERTPTR)
            {
                final = output_pertainyms_list(findInfo);
            }
            else if (Math.Abs(search) == MERONYM)
            {
                final = output_meronym_list(findInfo);
            }
            else if (Math.Abs(search) == HYPERPTR)
            {
                final = output_hyper_list(findInfo);
            }
            else if (Math.Abs(search) == SYNS)
            {
                final = output_synonym_list(findInfo, pos);
            }
            else
            {
                final = output_other_list(findInfo, Math.Abs(search));
            }
            // Removes one trailing seperator from each sense string; for example, "a ╷ b ╷ "
            // becomes "a ╷ b". A string equal to seperator itself is left unchanged, because its
            // length must exceed 3 to be trimmed.
            for(int i = 0; i < final.Count(); ++i)
            {
                if(final[i].Length > seperator.Length)
                    if (final[i].Substring(final[i].Length - seperator.Length) == seperator)
                        final[i] = final[i].Substring(0, final[i].Length - seperator.Length);
            }
            return final;
        }

        /// <summary>
        /// Renders hypernym chains per sense as "word &lt; broader &lt; broadest", with a
        /// nonbreakingspace after each "&lt;". Each entry is placed by its depth: a step exactly
        /// one level deeper continues the current chain, and any other step closes the chain and
        /// starts a new one.
        /// </summary>
        private static List<string> output_hyper_list(List<FindInfo> info)
        {
            List<string> final = new List<string>();
            for (int i = 0; i < info.Count(); ++i)
            {             
                List<List<string>> wordsSeperatedByRelationships = new List<List<string>>();
                for (int j = 0; j < info[i].tracePtrsList.Count; ++j)
                {
                    List<string> wordsInLine = new List<string>();
                    int lastDepth = 0;
                    for (int k = 0; k < info[i].tracePtrsList[j].Count; ++k)
                    {
                        if (info[i].tracePtrsList[j][k].depth.Count() == info[i].tracePtrsList[j][k].synset_output_data.Count())
                        {
                            for(int p = 0; p < info[i].tracePtrsList[j][k].synset_output_data.Count(); ++p)
                            {
                                string line = "";
                                // All synsets of entry k use the entry's first depth value.
                                int depth = info[i].tracePtrsList[j][k].depth[0];
                                // When depth does not rise by exactly one over lastDepth, the
                                // current chain is saved and a new one begins. The chain is copied
                                // because wordsInLine is cleared next.
                                if (depth - lastDepth != 1)
                                {
                                    wordsSeperatedByRelationships.Add(new List<string>(wordsInLine));
                                    wordsInLine.Clear();
                                    // A restart below the top level begins with "... <" and the
                                    // words of the nearest earlier entry at depth - 1. For
                                    // example, depths 1,2,3,2 over A,B,C,X give "A < B < C" and
                                    // "... < A < X". This relies on such an entry existing earlier
                                    // in the same trace.
                                    if (depth - 1 > 0)
                                    {
                                        int index = k;
                                        for (; index >= 0; --index)
                                        {
                                            if (info[i].tracePtrsList[j][index].depth[0] == depth - 1)
                                                break;
                                        }
                                        List<string> prevWords = info[i].tracePtrsList[j][index].synset_output_data[0].words;
                                        for (int m = 0; m < prevWords.Count(); ++m)
                                        {
                                            if (m > 0)
                                                line += ", ";
                                            line += prevWords[m];
                                        }
                                        wordsInLine.Add("... <" + nonbreakingspace + line);
                                        line = "";
                                    }
                                    else
                                    {
                                        // A restart at depth 1 or less starts with a newline.
                                        // Together with the newline placed between chains, it
                                        // forms the "\n\n" boundary that is split on below.
                                        line = line + "\n";
                                    }
                                }
                                lastDepth = depth;
                                for (int m = 0; m < info[i].tracePtrsList[j][k].synset_output_data[p].words.Count(); ++m)
                                {
                                    if (m > 0)
                                        line += ", ";
                                    line += info[i].tracePtrsList[j][k].synset_output_data[p].words[m];
                                }
                                wordsInLine.Add(line);
                            }
                        }
                    }
                    wordsSeperatedByRelationships.Add(wordsInLine);
                }
                string chunk = "";
                for (int k = 0; k < wordsSeperatedByRelationships.Count(); ++k)
                {
                    for(int l = 0; l < wordsSeperatedByRelationships[k].Count(); ++l)
                    {
                        chunk += wordsSeperatedByRelationships[k][l];
                        if (l != wordsSeperatedByRelationships[k].Count() - 1)
                            chunk += " <" + nonbreakingspace;
                    }
                    string end = "";
                    if (k < wordsSeperatedByRelationships.Count - 1)
                        end = "\n";
                    chunk += end;
                }
                // Each "\n\n" marks a separate path from the top. With more than one path, each
                // gets a Roman label; for example, depths 1,2,3,1,2 over A to E give "i) A < B <
                // C" and "ii) D < E". Empty pieces are dropped.
                string[] paths = chunk.Split(new string[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries);
                if(paths.Count() > 1)
                {
                    chunk = "";
                    for(int j = 0; j < paths.Count(); ++j)
                    {
                        string terminate = "";
                        if(j < paths.Count() - 1)
                        {
                            terminate = "\n";
                        }
                        chunk += ToRoman(j + 1).ToLower() + ") " + paths[j] + terminate;
                    }
                }
                final.Add(chunk);
            }
            return final;
        }
        /// <summary>
        /// Verbose entry point: builds one text block in result and returns a count read from
        /// SearchResults.printcnt. Spaces in the word become underscores before the lookup, and the
        /// heading shows that form.
        /// </summary>
        public static int do_search(string searchword, int pos, int search, int whichsense, string label, out string result)
        {
            SearchResults searchResults = new SearchResults();
            searchword = searchword.Replace(' ', '_');
            int cnt = 0;

            result = "";
            List<FindInfo> findInfo = Search.findtheinfo(searchword, pos, search,whichsense);
            string msg = output_verbose(findInfo, pos, search);
            cnt += searchResults.printcnt;
            // The heading shows the label, partnames[pos] and the word. It is added only when the
            // formatter returned text.
            if (msg.Length > 0)
                result += "\n" + label +  " of " + partnames[pos] + " " + searchword + " \n" +msg;
            
            // Base forms: morph.morphstr is called once with the word, then with null until it
            // returns null or an empty string. Each pass looks that form up, formats it with
            // output_verbose and appends it under a heading naming it whenever that text is non-empty.
            string searchwordIn = morph.morphstr(searchword, pos);
            if (!string.IsNullOrEmpty(searchwordIn))
            {
                do
                {
                    findInfo = Search.findtheinfo(searchwordIn, pos, search, whichsense);
                    msg = output_verbose(findInfo, pos, search);
                    cnt += searchResults.printcnt;

                    if (msg.Length > 0)
                        result += "\n" + label + " of " + partnames[pos] + " " + searchwordIn + " " + msg;
                    searchwordIn = morph.morphstr(null, pos);
                    if (searchwordIn == null)
                        break;
                } while (!string.IsNullOrEmpty(searchwordIn));
            }
            return cnt;
        }

        /// <summary>
        /// Formats a verbose lookup with the formatter for the search code; do_search uses it for
        /// the word and for each of its base forms.
        /// </summary>
        private static string output_verbose(List<FindInfo> findInfo, int pos, int search)
        {
            string msg = "";
            if (search == COORDS)
            {
                msg = output_coord(findInfo);
            }
            else if (search == ANTPTR)
            {
                msg = output_ant(findInfo, pos);
            }
            else if (search == DERIVATION)
            {
                msg = output_derived(findInfo);
            }
            else if (search == CLASS || search == CLASSIFICATION)
            {
                msg = output_classification(findInfo);
            }
            else if (search == FRAMES)
            {
                msg = output_frames(findInfo);
            }
            else if (search == PERTPTR)
            {
                msg = output_pertainyms(findInfo);
            }
            else if (Math.Abs(search) == HMERONYM)
            {
                // Reached for HMERONYM and for -28 from -hmern. Hypernym and synonym searches have
                // no branch here and use output_other.
                msg = output_meronym(findInfo);
            }
            else
            {
                msg = output_other(findInfo);
            }
            return msg;
        }

        /// <summary>
        /// Uses only the first trace of each sense, so tracePtrsList must be non-empty. Each entry
        /// is indented two spaces per depth[0] level. It is introduced by "=&gt;" when it has no
        /// prefix, otherwise by the prefix without its first three characters, so prefixes need at
        /// least three characters.
        /// </summary>
        private static string output_meronym(List<FindInfo> info)
        {
            string final = "";
            for (int i = 0; i < info.Count(); ++i)
            {
                for (int j = 0; j < info[i].tracePtrsList[0].Count(); ++j)
                {
                    SynsetOutputData temp = info[i].tracePtrsList[0][j].synset_output_data[0];
                    for(int s = 0; s < info[i].tracePtrsList[0][j].depth[0]; ++s)
                    {
                        final += "  ";
                    }
                    if (string.IsNullOrEmpty(info[i].tracePtrsList[0][j].prefix))
                        final += "=>";
                    else
                        final += info[i].tracePtrsList[0][j].prefix.Substring(3);
                    for (int m = 0; m < temp.words.Count(); ++m)
                    {
                        if (m > 0)
                            final += ", ";
                        final += temp.words[m];
                    }
                   final += "\n";
                }              
            }
            return final;
        }
       
        /// <summary>
        /// lastLength records where this sense's text begins, so a heading can be inserted there
        /// afterwards. Each trace prints its first entry as "prefix words". Later entries are
        /// indented two spaces per position k and marked with "=&gt;".
        /// </summary>
        private static string output_pertainyms(List<FindInfo> info)
        {
            string final = "";
            for (int i = 0; i < info.Count(); ++i)
            {
                int lastLength = final.Length;
                for(int j = 0; j < info[i].tracePtrsList.Count(); ++j)
                {
                    if(info[i].tracePtrsList[j].Count() > 0)
                    {
                        final += info[i].tracePtrsList[j][0].prefix + " ";
                        for (int k = 0; k < info[i].tracePtrsList[j][0].synset_output_data[0].words.Count(); ++k)
                        {
                            if (k > 0)
                                final += ", ";
                            final += info[i].tracePtrsList[j][0].synset_output_data[0].words[k];
                        }
                    }
                    // This newline is written for every trace, even an empty one, so any sense
                    // with a non-empty tracePtrsList gets a heading.
                    final += "\n";
                    for (int k = 1; k < info[i].tracePtrsList[j].Count(); ++k)
                    {
                        for (int m = 0; m < k; ++m)
                        {
                            final += "  ";
                        }
                        final += "=>";
                        for (int m = 0; m < info[i].tracePtrsList[j][k].synset_output_data[0].words.Count(); ++m)
                        {
                            if (m > 0)
                                final += ", ";
                            final += info[i].tracePtrsList[j][k].synset_output_data[0].words[m];
                        }
                        final += "\n";
                    }
                }
                // The "Sense n:" heading is inserted before this sense's text only when text was
                // produced. Numbering still follows the position in info, so senses without text
                // leave gaps, such as Sense 1 followed by Sense 3.
                if (final.Length - lastLength > 0)
                {
                    final = final.Insert(lastLength, "\nSense " + (i + 1) + ": \n");
                    final += "\n";
                }
            }
            return final;
        }

        /// <summary>
        /// Uses the same heading-insertion scheme as output_pertainyms. Examples are preferred,
        /// each prefixed "EX: ", and frame strings are used only for a VerbFrames with no examples.
        /// </summary>
        private static string output_frames(List<FindInfo> info)
        {
            string final = "";
            for (int i = 0; i < info.Count(); ++i)
            {
                int lastLength = final.Length;
                for (int j = 0; j < info[i].verbFramesLists.Count(); ++j)
                {
                    VerbFrames currentFrame = info[i].verbFramesLists[j];
                    if (currentFrame.examples.Count() > 0)
                    {
                        for (int k = 0; k < currentFrame.examples.Count(); ++k)
                        {
                            if (k > 0)
                                final += "\n";
                            final += "EX: " + currentFrame.examples[k];
                        }
                    }
                    else if (currentFrame.frames.Count() > 0)
                    {
                        for (int k = 0; k < currentFrame.frames.Count(); ++k)
                        {
                            if (k > 0)
                                final += "\n";
                            final += currentFrame.frames[k];
                        }
                    }
                }
                if (final.Length - lastLength > 0)
                {
                    final = final.Insert(lastLength, "\nSense " + (i + 1) + ": \n");
                    final += "\n";
                }
            }
            return final;
        }

        /// <summary>
        /// Writes one line per non-empty group in the form "category -&gt; (type) words". Headings
        /// are inserted as in output_frames, but without the leading newline.
        /// </summary>
        private static string output_classification(List<FindInfo> info)
        {
            string final = "";
            for (int i = 0; i < info.Count(); ++i)
            {
                int lastLength = final.Length;
                for (int j = 0; j < info[i].classificationList.Count(); ++j)
                {
                    if (info[i].classificationList[j].words.Count() != 0)
                    {                     
                        ClassificationData currentClassification = info[i].classificationList[j];
                        final += currentClassification.category_str + " -> " + "(" + currentClassification.word_type_str + ") ";
                        for (int k = 0; k < currentClassification.words.Count(); ++k)
                        {
                            if (k > 0)
                                final += ", ";
                            final += currentClassification.words[k];
                        }
                        final += "\n";
                    }
                }
                if (final.Length - lastLength > 0)
                {
                    final = final.Insert(lastLength, "Sense " + (i + 1) + ": \n");
                    final += "\n";
                }
            }
            return final;
        }
        /// <summary>
        /// For each of NOUN through ADV, collects the lines printsearches produces for the word and
        /// for each base form from morph.morphstr. The word must be non-empty, because its first
        /// character is read. A leading "-" gives a message and an empty list.
        /// </summary>
        public static List<string> do_is_defined(string searchword)
        {
            searchword = searchword.Replace(' ', '_');
            List<string> finalList = new List<string>();
            if (searchword[0] == '-')
            {
                wnrtl.display_message("wn: invalid search word\n");
                return finalList;
            }
            searchword = wnutil.strToLower(searchword.Replace(' ', '_'));
            string searchwordIn;
            // i runs over the part-of-speech codes 1 to 4. A zero mask means nothing is defined
            // for that part of speech, and no lines are added for the word itself.
            for (int i = 1; i <= NUMPARTS; i++)
            {
                ulong search = Search.is_defined(searchword, i);               
                if (search != 0)
                {
                    List<string> toPrint = printsearches(searchword, i, search);
                    for(int j = 0; j < toPrint.Count(); ++j)
                    {
                        finalList.Add(toPrint[j]);
                    }
                }
                // Base forms use the same calling pattern as the verbose do_search, once with the
                // word and then with null, so their lines follow those of the word itself.
                searchwordIn = morph.morphstr(searchword, i);
                if (searchwordIn != null)
                {
                    do
                    {
                        search = Search.is_defined(searchwordIn, i);
                        if (search != 0)
                        {

                            List<string> toPrint = printsearches(searchwordIn, i, search);
                            for(int j = 0; j < toPrint.Count(); ++j)
                            {
                                finalList.Add(toPrint[j]);
                            }
                        }
                        searchwordIn = morph.morphstr(null, i);
                        if (searchwordIn == null)
                            break;
                    } while (!string.IsNullOrEmpty(searchwordIn));
                }
            }
            return finalList;
        }

        /// <summary>
        /// Returns true only when the code's bit is set in the mask from Search.is_defined and
        /// searchstr has a non-empty option for that code, so codes with null rows (such as SYNS)
        /// are never reported. searchstr is indexed only after the bit test passes.
        /// </summary>
        public static bool available_search(string searchword, int dbase, int AED_searchtype)
        {
            bool found = false;
            ulong search = Search.is_defined(searchword, dbase);
            if ((search & BitMask(AED_searchtype)) > 0)
                if (!string.IsNullOrEmpty(searchstr[AED_searchtype].option))
                    found = true;
            return found;

        }
        /// <summary>
        /// Always adds a header line, even when no option line follows. Then, for each code from 1
        /// to MAXSEARCH whose bit is set and whose row has an option, it builds the template text
        /// plus helpstr. The line is kept only if at least one dash token in it names an optlist
        /// entry.
        /// </summary>
        private static List<string> printsearches(string word, int dbase, ulong search)
        {
            List<string> finalList = new List<string>();
            finalList.Add("\nInformation available for " + partnames[dbase] + " " +  word);
            string wordform = "";
            for (int i = 1; i <= MAXSEARCH; i++)
            {
                if (((search & BitMask(i)) > 0) && !string.IsNullOrEmpty(searchstr[i].option))
                {
                    // Both format arguments are the part character, so a one-slot template ignores
                    // the second. With a part character of n, "-hypo{0}, -tree{1}" becomes
                    // "-hypon, -treen".
                    wordform += string.Format(searchstr[i].template, partchars[dbase], partchars[dbase]);
                    wordform += searchstr[i].helpstr;
                    // Splitting on commas, tabs and spaces yields tokens such as "-hypon" and
                    // "-treen", along with words of the help text. Empty tokens and words without
                    // a leading "-" are ignored below.
                    string[] tokens = wordform.Split(new char[] { ',', '\t', ' ' });
                    bool found = false;
                    if (wordform.Contains("-tree"))
                    {
                        getopt(wordform.Substring(wordform.IndexOf("-tree"), 6));
                    }
                    for(int k = 0; k < tokens.Length; ++k)
                    {
                        if (tokens[k].IndexOf('-') == 0)
                            if (getopt(tokens[k]) != null)
                                found = true;
                    }
                    if (found)
                    {
                        finalList.Add(wordform);
                    }
                    wordform = "";
                }
            }
            return finalList;
        }

        /// <summary>
        /// Linear scan for an exact, case-sensitive match on the option string. It returns the
        /// first hit, or null, which printsearches treats as not offered.
        /// </summary>
        public static OptList getopt(string searchtype)
        {
            for (int i = 0; i < optlist.Length; i++)
            {
                if (optlist[i].option == searchtype)
                    return optlist[i];
            }
            return null;
        }
    }
}
