/*
 * Reduces an inflected word or phrase to a base form for a part of speech. It looks first in the
 * exception lists read from the per-part-of-speech ".exc" files, then applies suffix substitution
 * rules, and keeps a rule's candidate only if Search.is_defined accepts it. morphstr is the entry
 * point. For a non-empty string it tries the exception list, then morphword on the whole string,
 * then the preposition path for verb phrases, then reduces each underscore- or dash-separated
 * word. A later call with an empty string continues from cached state. Static fields carry that
 * state between calls, so calls for different words must not interleave.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.Runtime;

namespace AED_WN_CSharp
{
    public static class morph
    {
        public static string Id = "$Id: morph.c,v 1.67 2006/11/14 21:00:23 wn Exp $";
        public static string msgbuf;

        public class Preposition
        {
            public string str;
            public int strlen;

            public Preposition(string s, int sl)
            {
                str = s;
                strlen = sl;
            }
        }
        /// <summary>
        /// hasprep loops up to this count, so it must match the length of prepositions, which has
        /// 15 entries.
        /// </summary>
        public const int NUMPREPS = 15;

        /// <summary>
        /// sufx and addr are parallel: rule k replaces the ending sufx[k] with addr[k], so "ies" to
        /// "y" turns "flies" into "fly". The first eight rules are plural endings, the next eight
        /// are "s", "ies", "es", "ed" and "ing" endings, and the last four are "er" and "est".
        /// </summary>
        public static string[] sufx = new string[] {
	        "s", "ses", "xes", "zes", "ches", "shes",
	        "men", "ies",
	        "s", "ies",
	        "es", "es",
	        "ed", "ed",
	        "ing", "ing",
	        "er", "est", "er", "est"        
        };
        public static string[] addr = new string[] {
	        "", "s", "x", "z", "ch", "sh",
	        "man", "y",
	        "", "y",
	        "e", "",
	        "e", "",
	        "e", "",
	        "", "", "e", "e"            
        };
        /// <summary>
        /// Indexed by part-of-speech number: offsets gives the first rule and cnts the number of
        /// rules. Number 1 uses rules 0–7, number 2 uses rules 8–15, and number 3 uses rules 16–19;
        /// slot 0 has no rules.
        /// </summary>
        public static int[] offsets = new int[] { 0, 0, 8, 16 };
        public static int[] cnts = new int[] { 0, 8, 8, 4 };

        public static readonly Preposition[] prepositions = new Preposition[] {
            new Preposition("to", 2),
            new Preposition("at", 2),
            new Preposition("of", 2),
            new Preposition("on", 2),
            new Preposition("off", 3),
            new Preposition("in", 2),
            new Preposition("out", 3),
            new Preposition("up", 2),
            new Preposition("down", 4),
            new Preposition("from", 4),
            new Preposition("with", 4),
            new Preposition("into", 4),
            new Preposition("for", 3),
            new Preposition("about", 5),
            new Preposition("between", 7)
        };

        /// <summary>
        /// Exception-file streams indexed by part-of-speech number; slots 1–4 are filled by
        /// do_init, and slot 0 is never opened.
        /// </summary>
        public static Stream[] exc_fps = new Stream[5];

        private static bool done;
        /// <summary>
        /// Record how the last non-empty morphstr call ended, which decides what the following
        /// empty-string call does.
        /// </summary>
        private static int svcnt, svprep;
        private static string searchstr;

        /// <summary>
        /// Holds the last non-empty input, with spaces turned into underscores, for empty-string
        /// follow-up calls.
        /// </summary>
        private static string str;  
        private static string retval;
        /// <summary>
        /// line, beglp and endlp cache the last matched exception line and a cursor into it for
        /// exc_lookup calls with an empty word.
        /// </summary>
        private static StringBuilder line;    
        private static int beglp, endlp;

        /// <summary>
        /// Returns true without opening anything; the exception files are opened on the first
        /// lookup.
        /// </summary>
        public static async Task<bool> morphinit()
        {
            return true;
        }

        /// <summary>
        /// Opens the exception files for parts 1–4 that are not open yet, blocking on each
        /// asynchronous open with .Result. Returns true on any failure and false on success; if an
        /// open fails, the slots from that one onward stay null and the next lookup for one of them
        /// calls this again.
        /// </summary>
        private static bool do_init()
        {
            try
            {
                for (int j = 1; j <= WordNet.NUMPARTS; j++)
                {
                    if (exc_fps[j] == null)
                        exc_fps[j] = wnutil.fopen("/" + wnglobal_stat.wnglobal.partnames[j] + ".exc").Result;
                }
            }
            catch
            {
                return true;  // error occurred
            }
            return false;  // no errors occurred
        }

        public static string morphstr(string origstr, int pos)
        {
            string tmpbuf, newstr;
            int wdcnt, hasp;
            int strt = 0;
            int last = -1;

            // A satellite is treated as an adjective, so it shares the adjective exception
            // file and rules.
            if (pos == WordNet.SATELLITE)  // see if this is an adjective satellite
            {
                pos = Constants.ADJ_POS;  // change it to an adjective
            }

            if (!string.IsNullOrEmpty(origstr))
            {
                // change spaces in string to '_'
                str = origstr.Replace(' ', Constants.UNDERSCORE);

                // search should be case-insensitive, but can't change
                // index files - so always convert to lower-case before search
                str = wnutil.strToLower(str);

                searchstr = "";
                // Counts underscore-separated words; a count above 1 lets a verb phrase take the
                // preposition path.
                wdcnt = wnutil.cntwords(str, Constants.UNDERSCORE);

                svprep = 0;
                // An exception-list hit that differs from the input returns at once with svcnt 1,
                // so the next empty-string call goes to exc_lookup with no word and reads the
                // cached line.
                newstr = exc_lookup(str, pos);
                if (!string.IsNullOrEmpty(newstr) && newstr.CompareTo(str) != 0)
                {
                    svcnt = 1;
                    return newstr;
                }
                newstr = morphword(str, pos);
                // For verbs, the whole-string suffix result is not returned here; they go on to
                // the preposition check and the word-by-word reduction.
                if (pos != Constants.VERB_POS && !string.IsNullOrEmpty(newstr) && newstr.CompareTo(str) != 0)
                {
                    return newstr;
                }
                hasp = hasprep(str, wdcnt);
                // svprep becomes nonzero on this path, so the next empty-string call returns null.
                if (pos == Constants.VERB_POS && wdcnt > 1 && hasp > 0)
                {
                    svprep = hasp;
                    return morphprep(str);
                }

                // How many separators the loop below consumes is set by the cntwords count with
                // DASH, although each pass splits at whichever separator comes first.
                svcnt = wdcnt = wnutil.cntwords(str, Constants.DASH);
                while ((!string.IsNullOrEmpty(origstr)) && (--wdcnt > 0))
                {
                    // Each pass takes the nearer of the next underscore or dash, reduces the word
                    // before it with morphword (keeping the word if that fails), and appends the
                    // separator actually found. For nouns, "mothers-in-law" becomes
                    // "mother-in-law" if "mothers" reduces and "in" and "law" stay unchanged.
                    int underscore_loc = str.IndexOf(Constants.UNDERSCORE, strt);
                    int dash_loc = str.IndexOf(Constants.DASH, strt);
                    string separator;
                    if (underscore_loc > -1 && dash_loc > -1)
                    {
                        if (underscore_loc < dash_loc)
                        {
                            last = underscore_loc;
                            separator = Constants.UNDERSCORE.ToString();
                        }
                        else
                        {
                            last = dash_loc;
                            separator = Constants.DASH.ToString();
                        }
                    }
                    else if (underscore_loc > -1)
                    {
                        last = underscore_loc;
                        separator = Constants.UNDERSCORE.ToString();
                    }
                    else
                    {
                        last = dash_loc;
                        separator = Constants.DASH.ToString();
                    }

                    if (last < 0)
                    {
                        return null;
                    }
                    // first part
                    tmpbuf = str.Substring(strt, last - strt);
                    newstr = morphword(tmpbuf, pos);
                    if (!string.IsNullOrEmpty(newstr))
                    {
                        searchstr += newstr;
                    }
                    else
                    {
                        searchstr += tmpbuf;
                    }
                    searchstr += separator;
                    strt = last + 1;
                }

                // last word in string or word if a single word
                tmpbuf = str.Substring(strt);
                newstr = morphword(tmpbuf, pos);
                if (!string.IsNullOrEmpty(newstr))
                {
                    searchstr += newstr;
                }
                else
                {
                    searchstr += tmpbuf;
                }

                // The rebuilt string is returned only if something changed and Search.is_defined
                // confirms it for this part of speech.
                if ((searchstr.CompareTo(str) != 0) && Search.is_defined(searchstr, pos) > 0)
                {
                    // found a modified morphology - return it
                    return searchstr;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // An empty input is a follow-up call. After the preposition path it ends the
                // sequence. After an exception hit it reads the cached line. Otherwise it tries
                // the exception list once for the stored str and sets svcnt to 1.
                if (svprep > 0)
                {
                    svprep = 0;
                    return null;
                }
                else if (svcnt == 1)
                {
                    return exc_lookup(null, pos);
                }
                else
                {
                    svcnt = 1;
                    newstr = exc_lookup(str, pos);
                    if (!string.IsNullOrEmpty(newstr) && newstr.CompareTo(str) != 0)
                    {
                        return newstr;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Looks for base forms of a verb phrase that contains a preposition. It tries the
        /// exception list and then each verb suffix rule, keeps the first candidate that
        /// Search.is_defined confirms as a verb, and otherwise returns an unconfirmed form if it
        /// differs from s.
        /// </summary>
        private static string morphprep(string s)
        {
            string wd = "";
            string tmpbuf = null;
            string retstrbuf = null;
            int i, basis, basecnt;
            string prepbuf2 = "";
            string form;

            int first_loc = s.IndexOf(Constants.UNDERSCORE);
            int last_loc = s.LastIndexOf(Constants.UNDERSCORE);
            wd = s.Substring(0, first_loc);
            // With at least two underscores, the text from the last underscore on is reduced as a
            // noun, and prepbuf2 becomes the text from the first through the last underscore
            // followed by that reduced word, as an alternative tail.
            if (first_loc != last_loc)
            {
                tmpbuf = morphword(s.Substring(last_loc + 1), Constants.NOUN_POS);
                if (!string.IsNullOrEmpty(tmpbuf))
                {
                    prepbuf2 = s.Substring(first_loc, last_loc - first_loc + 1);
                    prepbuf2 += tmpbuf;
                }
            }
            // Selects the verb slice of sufx and addr from offsets and cnts.
            basis = offsets[Constants.VERB_POS];
            basecnt = cnts[Constants.VERB_POS];

            // check stoplist
            retstrbuf = exc_lookup(wd, Constants.VERB_POS);
            if (!string.IsNullOrEmpty(retstrbuf) && retstrbuf.CompareTo(wd) != 0)
            {
                // found it
                form = retstrbuf + s.Substring(first_loc);
                if (Search.is_defined(form, Constants.VERB_POS) > 0)
                {
                    return form;
                }
                if (!string.IsNullOrEmpty(tmpbuf))
                {
                    form = retstrbuf + prepbuf2;
                    if (Search.is_defined(form, Constants.VERB_POS) > 0)
                    {
                        return form;
                    }
                }
            }

            // if no stoplist, run morphology
            for (i = 0; i < basecnt; i++)
            {
                retstrbuf = wordbase(wd, i + basis);
                if (!string.IsNullOrEmpty(retstrbuf) && wd.CompareTo(retstrbuf) != 0)
                {
                    // found it
                    form = retstrbuf + s.Substring(first_loc);
                    if (Search.is_defined(form, Constants.VERB_POS) > 0)
                    {
                        return form;
                    }
                    if (!string.IsNullOrEmpty(tmpbuf))
                    {
                        form = retstrbuf + prepbuf2;
                        if (Search.is_defined(form, Constants.VERB_POS) > 0)
                        {
                            return form;
                        }
                    }
                }
            }
            // The fallback is returned without Search.is_defined confirming it.
            form = (wd + s.Substring(first_loc));
            if (s.CompareTo(form) != 0)
            {
                return form;
            }
            if (!string.IsNullOrEmpty(tmpbuf))
            {
                form = wd + prepbuf2;
                if (s.CompareTo(form) != 0)
                {
                    return form;
                }
            }
            return null;
        }

        // return word count after prep
        private static int hasprep(string s, int wdcnt) 
        {
            {
                int p;
                // Starts at the second word, s being the text after the next underscore. A match
                // needs the first strlen characters to equal the preposition and to be followed by
                // an underscore or the end of the string; w is the 1-based word number.
                for (int w = 2; w <= wdcnt; w++)
                {
                    s = s.Substring(s.IndexOf(Constants.UNDERSCORE) + 1);
                    for (p = 0; p < NUMPREPS; p++)
                    {
                        if (s.Length >= prepositions[p].strlen && s.Substring(0, prepositions[p].strlen).CompareTo(prepositions[p].str) == 0)
                        {
                            if ((s.Length == prepositions[p].strlen) || s[prepositions[p].strlen] == Constants.UNDERSCORE)
                            {
                                return w;
                            }
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Lowercases the word, returns any exception-list lemma unchecked, returns null for
        /// adverbs, then applies the rules for this part of speech in order and returns the first
        /// changed candidate that Search.is_defined accepts. Calling it replaces the exception
        /// cursor used by later empty-word exc_lookup calls.
        /// </summary>
        public static string morphword(string word, int pos)
        {
            word = word.ToLower();
            retval = "";
            int offset, cnt, i;
            string tmpbuf;
            string tmpbuf2 = "";
            string suffix = "";

            if (string.IsNullOrEmpty(word))
            {
                return null;
            }

            if (!string.IsNullOrEmpty(tmpbuf = exc_lookup(word, pos)))
            {
                return tmpbuf;
            }


            if (pos == Constants.ADV_POS)
            {
                return null;
            }

            if (pos == Constants.NOUN_POS)
            {
                // A noun ending in "ful" is cut at the last 'f', the rules reduce the
                // part before it, and "ful" is appended to the result.
                if (strend(word, "ful"))
                {
                    i = word.LastIndexOf('f');
                    tmpbuf2 += word.Substring(0, i);
                    suffix = "ful";
                }
                else if (strend(word, "ss") || word.Length <= 2)
                {
                    return null;
                }
            }
            if (suffix.Length == 0)
            {
                tmpbuf2 = word;
            }

            // For part of speech 2, offset is 8 and cnt is 8, so rules 8–15 are tried.
            offset = offsets[pos];
            cnt = cnts[pos];
            for (i = 0; i < cnt; i++)
            {
                retval = wordbase(tmpbuf2, i + offset);
                // wordbase returns the word unchanged when the suffix doesn't match, so only real
                // candidates cost a dictionary lookup.
                if (retval.CompareTo(tmpbuf2) != 0)
                {
                    if (Search.is_defined(retval, pos) > 0)
                    {
                        retval += suffix;
                        return retval;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the suffix sufx[ender] with addr[ender] when the word ends with it. For "flies"
        /// with rule 7, d is 5+1-3 = 3, so the first two letters "fl" plus "y" give "fly".
        /// </summary>
        private static string wordbase(string word, int ender)
        {
            int d;
            string tword = word;

            if (strend(tword, sufx[ender]))
            {
                d = tword.Length + 1;
                d -= sufx[ender].Length;
                tword = tword.Substring(0, d - 1) + addr[ender];
            }
            return tword;
        }

        /// <summary>
        /// True only for a proper suffix: equal lengths return false, so "s" alone is never reduced
        /// to an empty string.
        /// </summary>
        private static bool strend(string str1, string str2)
        {
            if (str2.Length >= str1.Length)
            {
                return false;
            }
            return str1.Substring(str1.Length - str2.Length).CompareTo(str2) == 0;
        }

        /// <summary>
        /// Binary-searches the exception file for this part of speech; a matched line is the key
        /// followed by space-separated lemmas, and the first lemma is returned. With an empty word
        /// it continues from the cached line and cursor instead of searching.
        /// </summary>
        public static string exc_lookup(string word, int pos)
        {
            if (exc_fps[pos] == null)
            {
                do_init();
            }

            if (!string.IsNullOrEmpty(word))
            // word string passed in
            {
                string tmp_line;

                long last_bin_search_offset;  // offset location in file of the bsearched string (could be the key if a match occurs)
                tmp_line = binsrch.bin_search(word, exc_fps[pos], out last_bin_search_offset);  //returns null or the line to eol

                if (!string.IsNullOrEmpty(tmp_line))
                // found a key in exc file
                {
                    // The appended space makes the last lemma end before line.Length; without it
                    // the scan would stop at the end of the string, and the length check would
                    // drop that lemma.
                    tmp_line += Constants.SPACE;
                    line = new StringBuilder(tmp_line);
                    // Points at the space after the key, so the first lemma is the next token.
                    endlp = line.ToString().IndexOf(Constants.SPACE);
                }
                else
                {
                    /* end of line points at the space between word and lemma */
                    endlp = -1;
                }
            }

            // null string passed in, use endlp, the cached endlp from the previous call
            if (endlp > -1 && null != line && endlp + 1 < line.Length
                && line[endlp + 1] != Constants.SPACE)
            /* don't return lines that start with ' ' */
            /* in the attempted forms files           */
            {
                /* move beginning pointer */
                beglp = endlp + 1;
                /* bypass extra spaces */
                while (beglp > -1 && line[beglp] == Constants.SPACE)
                {
                    beglp++;
                }
                /* move endlp to lemma */
                endlp = beglp;
                while (endlp > -1 && (endlp < line.Length && line[endlp] != Constants.SPACE && line[endlp] != Constants.NEWLINE))
                {
                    endlp++;
                }

                if (endlp != beglp && endlp < line.Length)
                {
                    line[endlp] = Constants.EOS;
                    // The cached line keeps the lemmas after the returned one, so a following call
                    // with an empty word returns the next lemma, and null after the last one,
                    // resetting the cursor.
                    return line.ToString().Substring(beglp, endlp - beglp);
                }
            }
            beglp = -1;
            endlp = -1;
            return null;
        }
    }
}
